/*
 * Builds the page and a template that hosts a collection list whose context is the Items under
 * vm_View.
 */
using AndroidX.ConstraintLayout.Core;
using Telbevex.MobileMAUI.Pages.Dashboard4;
using Telbevex.MobileMAUI.Resources;
using Telbevex.MobileMAUI.Views.ActivityStatus;
using Telbevex.MobileMAUI.Views.CollectionList;
using Telbevex.MobileMAUI.Views.RaiseAdhoc;
using Microsoft.Maui.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    public ActivityDetailsPage()
    {
        InitializeComponent();
    }

    private static DataTemplate CreateCollectionListTemplate()
    {
        // The factory runs each time the template is used, so every use gets its own Grid and
        // CollectionListView.
        return new DataTemplate(() =>
        {
            var grid = new Grid();
            var collectionList = new CollectionListView();
            // The list's BindingContext becomes vm_View.Items, resolved against the context it
            // inherits through the grid.
            collectionList.SetBinding(BindableObject.BindingContextProperty, new Binding("vm_View.Items"));
            grid.Children.Add(collectionList);
            return grid;
        });
    }
}
