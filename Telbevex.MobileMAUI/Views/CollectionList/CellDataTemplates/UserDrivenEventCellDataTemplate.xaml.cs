/*
 * A cell data template whose content is declared in its paired XAML.
 */
using Telbevex.MobileMAUI.Pages.DetailsActivity;

namespace Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;

public partial class UserDrivenEventCellDataTemplate : DataTemplate
{
    /// <summary>
    /// Loads that XAML-defined content when the template is constructed.
    /// </summary>
    public UserDrivenEventCellDataTemplate() => InitializeComponent();
}
