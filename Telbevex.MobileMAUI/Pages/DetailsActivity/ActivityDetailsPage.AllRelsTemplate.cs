/*
 * Creates a Grid holding an AllRelsView whose binding context comes from the vm_View property of a
 * DetailsTabItem_VM.
 */
using Microsoft.Maui.Controls;

using Telbevex.MobileMAUI.Views.DAD.Rels;
using Telbevex.MobileMAUI.Views.DetailsFlyout;

#pragma warning disable CS8618, CS8602, CS8622, CS8601
namespace Telbevex.MobileMAUI.Pages.DetailsActivity; 

public partial class ActivityDetailsPage : BaseContentPage
{
    private sealed partial class AllRelsTabTemplate
    {
        internal object LoadDataTemplate()
        {
            var relsView = new AllRelsView();
            var rootGrid = new Grid();
            // The path resolves against the context the view inherits from the grid, so the view's
            // own BindingContext becomes that context's vm_View.
            relsView.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(DetailsTabItem_VM.vm_View)));
            rootGrid.Children.Add(relsView);
            return rootGrid;
        }
    }
}
