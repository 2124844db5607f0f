/*
 * Fills a resource dictionary with divider, checkbox and stack styles and with data templates
 * whose content is built on demand by each loader's LoadDataTemplate.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;

namespace Telbevex.MobileMAUI.Resources.Styles;

public partial class CellStyles : ResourceDictionary
{
    private void InitializeComponent()
    {
        var dividerBorder = new Style(typeof(Border));
        dividerBorder.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
        dividerBorder.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = new SolidColorBrush(Color.FromArgb("#EEEEEE")) });
        dividerBorder.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
        dividerBorder.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5d, 1d) });
        Add("dividerBorder", dividerBorder);

        var divider = new Style(typeof(BoxView));
        divider.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
        divider.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = Color.FromArgb("#EEEEEE") });
        divider.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
        divider.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5d, 7d) });
        Add("divider", divider);

        var signoffsCheckbox = new Style(typeof(CheckBox));
        var disabledTrigger = new Trigger(typeof(CheckBox))
        {
            Property = VisualElement.IsEnabledProperty,
            Value = "False"
        };
        disabledTrigger.Setters.Add(new Setter { Property = CheckBox.ColorProperty, Value = Colors.Gray });
        signoffsCheckbox.Triggers.Add(disabledTrigger);
        var checkboxBackground = new Setter { Property = VisualElement.BackgroundColorProperty };
        checkboxBackground.Value = CreateThemeBinding(checkboxBackground);
        signoffsCheckbox.Setters.Add(checkboxBackground);
        signoffsCheckbox.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(10d, 0d, 0d, 0d) });
        signoffsCheckbox.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        signoffsCheckbox.Setters.Add(new Setter { Property = CheckBox.IsCheckedProperty, Value = new Binding("IsApproved") });
        signoffsCheckbox.Setters.Add(new Setter { Property = VisualElement.IsEnabledProperty, Value = new Binding("IsEnabled") });
        Add("SignoffsCheckbox", signoffsCheckbox);

        var stack = new Style(typeof(StackLayout));
        var stackBackground = new Setter { Property = VisualElement.BackgroundColorProperty };
        stackBackground.Value = CreateThemeBinding(stackBackground);
        stack.Setters.Add(stackBackground);
        Add("stack", stack);

        var barcodeCellTemplate = new DataTemplate();
        barcodeCellTemplate.LoadTemplate = new BarcodeCellTemplateLoader { root = this, parentValues = new object[] { barcodeCellTemplate, this } }.LoadDataTemplate;
        Add("barcodeCellTemplate", barcodeCellTemplate);

        var geoCellTemplate = new DataTemplate();
        geoCellTemplate.LoadTemplate = new GeoCellTemplateLoader { root = this, parentValues = new object[] { geoCellTemplate, this } }.LoadDataTemplate;
        Add("geoCellTemplate", geoCellTemplate);

        var booleanCellTemplate = new DataTemplate();
        booleanCellTemplate.LoadTemplate = new BooleanCellTemplateLoader { root = this, parentValues = new object[] { booleanCellTemplate, this } }.LoadDataTemplate;
        Add("booleanCellTemplate", booleanCellTemplate);

        var editableDateCellTemplate = new DataTemplate();
        editableDateCellTemplate.LoadTemplate = new EditableDateCellTemplateLoader { root = this, parentValues = new object[] { editableDateCellTemplate, this } }.LoadDataTemplate;
        Add("editableDateCellTemplate", editableDateCellTemplate);

        var editablePicklistCellTemplate = new DataTemplate();
        editablePicklistCellTemplate.LoadTemplate = new EditablePicklistCellTemplateLoader { root = this, parentValues = new object[] { editablePicklistCellTemplate, this } }.LoadDataTemplate;
        Add("editablePicklistCellTemplate", editablePicklistCellTemplate);

        var editableTextCellTemplate = new DataTemplate();
        editableTextCellTemplate.LoadTemplate = new EditableTextCellTemplateLoader { root = this, parentValues = new object[] { editableTextCellTemplate, this } }.LoadDataTemplate;
        Add("editableTextCellTemplate", editableTextCellTemplate);

        var fileCellTemplate = new DataTemplate();
        fileCellTemplate.LoadTemplate = new FileCellTemplateLoader { root = this, parentValues = new object[] { fileCellTemplate, this } }.LoadDataTemplate;
        Add("fileCellTemplate", fileCellTemplate);

        var imageCellTemplate = new DataTemplate();
        imageCellTemplate.LoadTemplate = new ImageCellTemplateLoader { root = this, parentValues = new object[] { imageCellTemplate, this } }.LoadDataTemplate;
        Add("imageCellTemplate", imageCellTemplate);

        var hyperlinkCellTemplate = new DataTemplate();
        hyperlinkCellTemplate.LoadTemplate = new HyperlinkCellTemplateLoader { root = this, parentValues = new object[] { hyperlinkCellTemplate, this } }.LoadDataTemplate;
        Add("hyperlinkCellTemplate", hyperlinkCellTemplate);

        var readOnlyDateCellTemplate = new DataTemplate();
        readOnlyDateCellTemplate.LoadTemplate = new ReadOnlyDateCellTemplateLoader { root = this, parentValues = new object[] { readOnlyDateCellTemplate, this } }.LoadDataTemplate;
        Add("readOnlyDateCellTemplate", readOnlyDateCellTemplate);

        var readOnlyStringCellTemplate = new DataTemplate();
        readOnlyStringCellTemplate.LoadTemplate = new ReadOnlyStringCellTemplateLoader { root = this, parentValues = new object[] { readOnlyStringCellTemplate, this } }.LoadDataTemplate;
        Add("readOnlyStringCellTemplate", readOnlyStringCellTemplate);

        var textBlockCellTemplate = new DataTemplate();
        textBlockCellTemplate.LoadTemplate = new TextBlockCellTemplateLoader { root = this, parentValues = new object[] { textBlockCellTemplate, this } }.LoadDataTemplate;
        Add("textBlockCellTemplate", textBlockCellTemplate);
    }

    private static BindingBase CreateThemeBinding(Setter target)
    {
        var themeBinding = new AppThemeBindingExtension { Dark = "Black", Light = "White" };
        var serviceProvider = new XamlServiceProvider();
        // The markup extension learns its target, the setter's Value property, from this provider
        // before returning a theme-dependent Black/White binding.
        serviceProvider.Add(typeof(IProvideValueTarget), new ValueTargetProvider(target, typeof(Setter).GetProperty("Value")));
        return ((IMarkupExtension<BindingBase>)themeBinding).ProvideValue(serviceProvider);
    }
}
