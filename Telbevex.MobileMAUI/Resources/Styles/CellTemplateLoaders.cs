/*
 * Builds, in code, the view of each kind of data cell for CellStyles. Each loader's
 * LoadDataTemplate stacks a bold header bound to MobileHeader, the value view from Value(), and a
 * right-aligned SignoffsView. Subclasses mostly replace only Value(). The pick-list loader is the
 * exception: it takes its whole view from PicklistCellTemplate. The file and pick-list loaders
 * pass root and parentValues on to the nested templates, so those fields must be set before
 * LoadDataTemplate runs. The tap handler opens the attachment popup for a file cell.
 */
using InputKit.Shared.Validations;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Views.Barcodes;
using Telbevex.MobileMAUI.Views.DataCarousel;
using Telbevex.MobileMAUI.Views.GeoCoords;
using Telbevex.MobileMAUI.Views.Signoffs;
using UraniumUI.Material.Controls;

namespace Telbevex.MobileMAUI.Resources.Styles;

// The cell templates of CellStyles: each loader builds the view of one kind of data cell (its header, its value, its sign-offs).
public partial class CellStyles
{
    public CellStyles()
    {
        // Loads the markup part of CellStyles, which the nested templates and the tap handler
        // belong to.
        InitializeComponent();
    }

    private sealed partial class FileCellTemplate { internal CellStyles root; internal object[] parentValues; }

    private sealed partial class PicklistCellTemplate { internal CellStyles root; internal object[] parentValues; }

    /// <summary>A file cell was tapped: opens the file's popup.</summary>
    internal async void OnFileCellTapGestureRecognizerTapped(object sender, TappedEventArgs e)
    {
        // Acts only when the tapped element's binding context is a FileBlockCell_VM that holds a
        // value; any other tap is ignored.
        if ((sender as BindableObject)?.BindingContext is FileBlockCell_VM cell && cell.BindableValue != null)
            await OpenPopup.FileAttachment(cell.parentPage_vm, cell.BindableValue);
    }

    private abstract class CellTemplateLoader
    {
        internal CellStyles root;
        internal object[] parentValues;

        internal virtual object LoadDataTemplate()
        {
            var header = new Label { FontAttributes = FontAttributes.Bold };
            header.SetBinding(Label.TextProperty, "MobileHeader");
            var cell = new VerticalStackLayout { Padding = new Thickness(5) };
            cell.Children.Add(header);
            // Value() is virtual, so each subclass's control lands between the header and the
            // sign-offs without rebuilding the frame.
            cell.Children.Add(Value());
            cell.Children.Add(new SignoffsView { HorizontalOptions = LayoutOptions.End });
            return cell;
        }

        /// <summary>
        /// The default is a read-only label on ReadOnlyStringValue, which the read-only date and
        /// string loaders use unchanged.
        /// </summary>
        protected virtual View Value() => Bound(new Label(), Label.TextProperty, "ReadOnlyStringValue");

        /// <summary>
        /// Binds the given property to path, BindableValue unless told otherwise. For an InputField
        /// it also binds the field's title to MobileHeader, so the field shows the header as its
        /// title. It returns the same view so callers can build and bind in one expression.
        /// </summary>
        protected static View Bound(View view, BindableProperty property, string path = "BindableValue")
        {
            view.SetBinding(property, path);
            if (view is InputField) view.SetBinding(InputField.TitleProperty, "MobileHeader");
            return view;
        }
    }

    private sealed class BarcodeCellTemplateLoader : CellTemplateLoader { protected override View Value() => new BarcodeScanView(); }
    private sealed class GeoCellTemplateLoader : CellTemplateLoader { protected override View Value() => new GeoCoordsView(); }
    private sealed class BooleanCellTemplateLoader : CellTemplateLoader { protected override View Value() => Bound(new CheckBox { HorizontalOptions = LayoutOptions.Start }, CheckBox.IsCheckedProperty); }
    private sealed class EditableDateCellTemplateLoader : CellTemplateLoader { protected override View Value() => Bound(new DatePickerField(), DatePickerField.DateProperty); }

    /// <summary>Text, and numbers: a numeric cell's field takes numbers only.</summary>
    private sealed class EditableTextCellTemplateLoader : CellTemplateLoader
    {
        protected override View Value()
        {
            var field = (TextField)Bound(new TextField(), TextField.TextProperty);
            // The same field can be given a different cell as its binding context. Each change
            // first resets the field to the text keyboard with no validations, so a numeric cell's
            // rules never carry over to a text cell.
            field.BindingContextChanged += (s, e) =>
            {
                field.Validations.Clear();
                field.Keyboard = Keyboard.Default;
                if (field.BindingContext is not EditableNumericCell_VM) return;
                field.Keyboard = Keyboard.Numeric;
                // Both bounds are double's extremes, so they set no narrower range; only
                // EditableNumericCell_VM contexts get these rules and the numeric keyboard.
                field.Validations.Add(new MinValueValidation { MinValue = double.MinValue, Message = "Enter a number." });
                field.Validations.Add(new MaxValueValidation { MaxValue = double.MaxValue, Message = "Enter a number." });
            };
            return field;
        }
    }

    /// <summary>The pick-list cell (PicklistCellTemplate), titled by its attribute.</summary>
    private sealed class EditablePicklistCellTemplateLoader : CellTemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            // PicklistCellTemplate's root must be a StackLayout holding a DropdownField, or the
            // cast or First() throws; that dropdown's title is then bound to MobileHeader.
            var cell = (StackLayout)new PicklistCellTemplate { root = root, parentValues = parentValues }.LoadDataTemplate();
            cell.Children.OfType<DropdownField>().First().SetBinding(InputField.TitleProperty, "MobileHeader");
            return cell;
        }
    }

    /// <summary>
    /// The file cell's value area is FileCellTemplate's view, framed by the common header and
    /// sign-offs.
    /// </summary>
    private sealed class FileCellTemplateLoader : CellTemplateLoader { protected override View Value() => (View)new FileCellTemplate { root = root, parentValues = parentValues }.LoadDataTemplate(); }
    private sealed class ImageCellTemplateLoader : CellTemplateLoader { protected override View Value() => Bound(new Image(), Image.SourceProperty); }

    private sealed class HyperlinkCellTemplateLoader : CellTemplateLoader
    {
        /// <summary>
        /// The button's text and command both come from the cell's view model, DisplayText and
        /// LinkClickedCommand, so the view model decides what a tap does.
        /// </summary>
        protected override View Value()
        {
            var link = new Button();
            link.SetBinding(Button.TextProperty, "DisplayText");
            link.SetBinding(Button.CommandProperty, "LinkClickedCommand");
            return link;
        }
    }

    private sealed class ReadOnlyDateCellTemplateLoader : CellTemplateLoader { }
    private sealed class ReadOnlyStringCellTemplateLoader : CellTemplateLoader { }
    /// <summary>
    /// Unlike the read-only loaders, the label binds BindableValue rather than ReadOnlyStringValue.
    /// </summary>
    private sealed class TextBlockCellTemplateLoader : CellTemplateLoader { protected override View Value() => Bound(new Label(), Label.TextProperty); }
}
