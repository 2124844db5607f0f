using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Views.DataCarousel;

namespace Telbevex.MobileMAUI.Resources.Styles;

// The cell templates of CellStyles: each loader builds the view of one kind of data cell (its header, then its value).
public partial class CellStyles
{
    public CellStyles()
    {
        InitializeComponent();
    }

    private sealed partial class hj { internal CellStyles root; internal object[] parentValues; }

    private sealed partial class hk { internal CellStyles root; internal object[] parentValues; }

    /// <summary>A file cell was tapped: opens the file's popup.</summary>
    internal async void OnFileCellTapGestureRecognizerTapped(object sender, TappedEventArgs e)
    {
        if ((sender as BindableObject)?.BindingContext is FileBlockCell_VM cell && cell.BindableValue != null)
            await OpenPopup.FileAttachment(cell.parentPage_vm, cell.BindableValue);
    }

    private abstract class CellTemplateLoader
    {
        internal CellStyles root;
        internal object[] parentValues;

        internal object LoadDataTemplate()
        {
            var header = new Label { FontAttributes = FontAttributes.Bold };
            header.SetBinding(Label.TextProperty, "MobileHeader");
            var cell = new VerticalStackLayout { Padding = new Thickness(5) };
            cell.Children.Add(header);
            cell.Children.Add(Value());
            return cell;
        }

        protected virtual View Value()
        {
            var value = new Label();
            value.SetBinding(Label.TextProperty, "ReadOnlyStringValue");
            return value;
        }

        protected static View Entry()
        {
            var entry = new Microsoft.Maui.Controls.Entry();
            entry.SetBinding(Microsoft.Maui.Controls.Entry.TextProperty, new Binding("BindableValue", BindingMode.TwoWay));
            return entry;
        }
    }

    private sealed class BarcodeCellTemplateLoader : CellTemplateLoader
    {
        protected override View Value()
        {
            var scan = new Button { Text = "Scan" };
            scan.Clicked += async (s, e) => await ((BarcodeCell_VM)scan.BindingContext).GoScanBarcode();
            var row = new HorizontalStackLayout();
            row.Children.Add(Entry());
            row.Children.Add(scan);
            return row;
        }
    }

    private sealed class BooleanCellTemplateLoader : CellTemplateLoader
    {
        protected override View Value()
        {
            var check = new CheckBox();
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding("BindableValue", BindingMode.TwoWay));
            return check;
        }
    }

    private sealed class EditableTextCellTemplateLoader : CellTemplateLoader { protected override View Value() => Entry(); }
    private sealed class EditableDateCellTemplateLoader : CellTemplateLoader { }
    private sealed class EditablePicklistCellTemplateLoader : CellTemplateLoader { }
    private sealed class GeoCellTemplateLoader : CellTemplateLoader { }
    private sealed class FileCellTemplateLoader : CellTemplateLoader { }
    private sealed class ImageCellTemplateLoader : CellTemplateLoader { }
    private sealed class HyperlinkCellTemplateLoader : CellTemplateLoader { }
    private sealed class ReadOnlyDateCellTemplateLoader : CellTemplateLoader { }
    private sealed class ReadOnlyStringCellTemplateLoader : CellTemplateLoader { }
    private sealed class TextBlockCellTemplateLoader : CellTemplateLoader { }
}
