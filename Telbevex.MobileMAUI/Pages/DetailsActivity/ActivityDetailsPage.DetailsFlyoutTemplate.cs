/*
 * Builds the details flyout tab as a button whose enabled state follows a view-model validity flag
 * and whose taps go to the page's tap handler.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Telbevex.MobileMAUI.Views;
using Telbevex.TrafficRouter.BaseSQLite;
using CommunityToolkit.Maui.Extensions;
using Telbevex.MobileMAUI.Views.DetailsFlyout;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;
	public partial class ActivityDetailsPage
	{
        private object LoadDataTemplate()
        {
            TapGestureRecognizer tapGesture = new();
            DetailsFlyoutButton DetailsTab = new();

            // The path resolves against the button's BindingContext, so the tab stays disabled
            // while IsValid is false.
            DetailsTab.SetBinding(VisualElement.IsEnabledProperty, new Binding("vm_View.IsValid"));
            tapGesture.Tapped += TapGestureRecognizer_Tapped;
            DetailsTab.GestureRecognizers.Add(tapGesture);
            return DetailsTab;
        }
    }
