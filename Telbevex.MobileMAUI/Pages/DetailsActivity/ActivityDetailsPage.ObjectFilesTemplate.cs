/*
 * Builds the page and supplies a template that wraps a files view in a grid, with the view's
 * context bound to each item's vm_View.
 */
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Microsoft.Maui.Controls.Shapes;
using Telbevex.MobileMAUI.Views.DAD;
using Telbevex.MobileMAUI.Views;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

[XamlCompilation(XamlCompilationOptions.Compile)] 
public partial class ActivityDetailsPage : BaseContentPage
{
    public ActivityDetailsPage()
    {
        InitializeComponent();
    }

    private static DataTemplate CreateObjectFilesTemplate()
    {
        // The factory runs each time the template is realized, so every item gets its own grid and
        // view.
        return new DataTemplate(() =>
        {
            var grid = new Grid();
            var filesView = new SimObjectFilesView();
            // The view's own bindings then resolve against the item's vm_View object rather than
            // the item itself.
            filesView.SetBinding(BindableObject.BindingContextProperty, nameof(DetailsTabItem_VM.vm_View));
            grid.Children.Add(filesView);
            return grid;
        });
    }
}
