/*
 * Constructs the activity details page and builds its XAML-declared user interface.
 */
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Views.CollectionList;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : Telbevex.MobileMAUI.Pages.BaseContentPage
{
	public ActivityDetailsPage()
	{
		// Named controls from the markup are unset until this runs.
		InitializeComponent();
	}
}
