/*
 * Builds a data template that, per displayed item, wraps a new RaiseAdhocView in a Grid and binds
 * the view's BindingContext to that item's vm_View property.
 */
#region Namespaces

using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Telbevex.MobileMAUI.Views.RaiseAdhoc;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using static Telbevex.MobileMAUI.SharedMobilCommunAE;

#endregion Namespaces

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    private static DataTemplate CreateRaiseAdhocTemplate()
	{
		return new DataTemplate(() =>
		{
			Grid grid = new Grid();
			RaiseAdhocView raiseAdhocView = new RaiseAdhocView();
			// The path resolves against the item's context at runtime; nameof only supplies the
			// property name string.
			raiseAdhocView.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(DetailsTabItem_VM.vm_View)));
			grid.Children.Add(raiseAdhocView);
			return grid;
		});
	}
}
