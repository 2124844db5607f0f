/*
 * Defines a data template whose factory wraps a GeoCoordsView in a grid and binds it to each
 * item's vm_View.
 */
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Views.GeoCoords;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity
{
	public partial class ActivityDetailsPage : BaseContentPage
	{
		public class MY_TEMPLATE : DataTemplate
		{
			public MY_TEMPLATE() :
				base(() =>
				{
					var view = new GeoCoordsView();
					// The view's binding context follows the item's vm_View property rather than
					// the item itself.
					view.SetBinding(BindableObject.BindingContextProperty, new Binding("vm_View"));
					return new Microsoft.Maui.Controls.Grid
					{
						Children =
						{
							view
						}
					};
				})
			{
			}
		}
	}
}
