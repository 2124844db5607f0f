/*
 * Chooses which of the bindable cell templates a list item gets. The choice depends on the da.da.C
 * value and on whether the cell is read-only. The template properties are assigned from outside,
 * typically in XAML resources, and OnSelectTemplate only returns one of them. Any property left
 * unassigned is returned as null.
 */
using Telbevex.MobileMAUI.Views.Attachments;
using Mopups.Pages;
using static Telbevex.Base.Objects.DataAtt;

namespace Telbevex.MobileMAUI.Views.DataCarousel;
//https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/mvvm?view=net-maui-9.0
public class CellDataTemplateSelector : DataTemplateSelector
{
    #region templates

    public DataTemplate BarcodeCellTemplate
    {
        get; set;
    }
    
    public DataTemplate GeoCellTemplate
    {
        get; set;
    }
    public DataTemplate BooleanCellTemplate
    {
        get; set;
    }
    public DataTemplate EditableDateCellTemplate
    {
        get; set;
    }
    public DataTemplate EditablePicklistCellTemplate
    {
        get; set;
    }
    public DataTemplate EditableTextCellTemplate
    {
        get; set;
    }
    public DataTemplate FileCellTemplate
    {
        get; set;
    }
    public DataTemplate HyperlinkCellTemplate
    {
        get; set;
    }
    public DataTemplate ImageCellTemplate
    {
        get; set;
    }
    public DataTemplate ReadOnlyDateCellTemplate
    {
        get; set;
    }
    public DataTemplate ReadOnlyStringCellTemplate
    {
        get; set;
    }
    public DataTemplate TextBlockCellTemplate
    {
        get; set;
    }

    #endregion
    #region logic
    /// <summary>
    /// Items that are not MobileDataAtt_VM, unknown types and any unlisted enum value all fall back
    /// to ReadOnlyStringCellTemplate, so every item gets some template.
    /// </summary>
    protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
    {
        if (!(item is MobileDataAtt_VM))
            return ReadOnlyStringCellTemplate;

        MobileDataAtt_VM da = (MobileDataAtt_VM)item;
        switch (da.da.C)
        {
            // Decimal, Numeric and String share one editable text template when writable, and the
            // plain read-only string template otherwise.
            case DataTypes.Decimal:
            case DataTypes.Numeric:
            case DataTypes.String:
                if (!da.isReadOnly)
                    return EditableTextCellTemplate;
                else
                    return ReadOnlyStringCellTemplate;
            case DataTypes.Date:
                if (!da.isReadOnly)
                    return EditableDateCellTemplate;
                else
                    return ReadOnlyDateCellTemplate;
            // Boolean, Barcode, Geo, Hyperlink/Email, File, Image and TextBlock ignore isReadOnly
            // and always get the same template whether the cell is editable or not.
            case DataTypes.Boolean:
                return BooleanCellTemplate;           
            // A read-only picklist has no template of its own and is shown as a plain read-only
            // string.
            case DataTypes.Picklist:
                if (!da.isReadOnly)
                    return EditablePicklistCellTemplate;
                else
                    return ReadOnlyStringCellTemplate;            
            case DataTypes.Barcode:
                return BarcodeCellTemplate;
            case DataTypes.Geo:
                return GeoCellTemplate;            
            case DataTypes.Hyperlink:
            case DataTypes.Email:
                return HyperlinkCellTemplate;            
            case DataTypes.File:
                return FileCellTemplate;            
            case DataTypes.Image:
                return ImageCellTemplate;            
            case DataTypes.TextBlock:
                return TextBlockCellTemplate;
            case DataTypes.Unknown:
            default:
                return ReadOnlyStringCellTemplate;
        }
    }
    #endregion
}
