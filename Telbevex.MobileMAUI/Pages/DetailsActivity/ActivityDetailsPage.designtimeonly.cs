/*
 * Builds a template that, each time it is realized, wraps a new CollectionListView in a Grid.
 */
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Views.CollectionList;


namespace Telbevex.MobileMAUI.Pages.DetailsActivity
{
	public partial class ActivityDetailsPage : BaseContentPage
	{
		private DataTemplate CreateCollectionListTemplate()
		{
			return new DataTemplate(() =>
			{
				var CollectionListView = new CollectionListView();
				// The path resolves against the inherited context, replacing the list's own
				// context with its Items value.
				CollectionListView.SetBinding(BindableObject.BindingContextProperty, new Binding("vm_View.Items"));
				Grid P = new Grid();
				P.Children.Add(CollectionListView);
				return P;
			});
		}
	}
}
