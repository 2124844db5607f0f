/*
 * Code-behind that builds this MAUI collection cell from its XAML markup.
 */
namespace Telbevex.MobileMAUI.Views.CollectionList.CellDataTemplates;

public partial class MaxResultsCellDataTemplate
{
    public MaxResultsCellDataTemplate()
    {
        // Must run first, because named controls from the markup are null until it completes.
        InitializeComponent();
    }

    async void OnSearchResultTapped(object sender, EventArgs e)
    {
    }
}
