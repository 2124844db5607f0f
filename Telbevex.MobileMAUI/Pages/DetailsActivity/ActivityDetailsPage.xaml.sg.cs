/*
 * Builds the content for one templated item: a Grid that holds an ActivityStatusView whose binding
 * context follows the item's vm_View property.
 */
#pragma warning disable
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
namespace Telbevex.MobileMAUI.Pages.DetailsActivity {
	public partial class ActivityDetailsPage : global::Telbevex.MobileMAUI.Pages.BaseContentPage {
		private sealed class ActivityStatusTemplate {
			internal object LoadDataTemplate() {
				global::Telbevex.MobileMAUI.Views.ActivityStatus.ActivityStatusView activityStatusView = new global::Telbevex.MobileMAUI.Views.ActivityStatus.ActivityStatusView();
				global::Microsoft.Maui.Controls.Grid grid = new global::Microsoft.Maui.Controls.Grid();
				// The path resolves against the context the status view inherits from the Grid, so
				// each item hands its own vm_View to the status view.
				activityStatusView.SetBinding(global::Microsoft.Maui.Controls.BindableObject.BindingContextProperty, new global::Microsoft.Maui.Controls.Binding(nameof(global::Telbevex.MobileMAUI.Views.DetailsFlyout.DetailsTabItem_VM.vm_View)));
				grid.Children.Add(activityStatusView);
				return grid;
			}
		}
	}
}
