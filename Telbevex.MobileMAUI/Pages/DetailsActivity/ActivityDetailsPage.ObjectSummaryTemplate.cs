/*
 * Defines an item template that shows an object summary view for each bound item, with the view's
 * context taken from that item's vm_View.
 */
using MobileMAUI.Extensions;
using Microsoft.Maui.Controls.Shapes;

using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Telbevex.MobileMAUI.Views.DAD;
using CommunityToolkit.Maui.Markup;
using UraniumUI.Material.Icons.SharpEnums;

using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using MobilityManagementMAUI.Extensions;
using MobileMAUI.Handlers;


namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    private static DataTemplate CreateObjectSummaryTemplate() => new DataTemplate(() =>
    {
        SIMObjectSummaryView summaryView = new SIMObjectSummaryView();
        // The path resolves against the item the template is applied to, so each view follows that
        // item's vm_View.
        summaryView.SetBinding(BindingContextProperty, new Binding(nameof(DetailsTabItem_VM.vm_View)));

        Grid grid = new Grid();
        grid.Children.Add(summaryView);
        return grid;
    });
}
