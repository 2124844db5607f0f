/*
 * Lazily builds and caches a DataTemplate whose content is a Grid wrapping a CollectionListView.
 */
namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    #region Lazy loading for tab data...
    // Lazy initialization - will be created when first accessed
    private DataTemplate _loadDataTemplateCache;
    /// <summary>
    /// Built on first read; later reads return the same template instance.
    /// </summary>
    private DataTemplate _loadDataTemplate => _loadDataTemplateCache ??= LoadDataTemplate();
    
    private DataTemplate LoadDataTemplate()
    {
        return new DataTemplate(() =>
        {
            var collectionListView = new Telbevex.MobileMAUI.Views.CollectionList.CollectionListView();
            // Binds the list's own BindingContext to the inherited context's "vm_View.Items", so
            // the view sees that collection as its context.
            collectionListView.SetBinding(
            BindableObject.BindingContextProperty,
            new Binding("vm_View.Items"));
            return new Grid { Children = { collectionListView } };
        });
    }
    #endregion
}
