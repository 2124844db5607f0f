/*
 * Constructs the details page, building its XAML-declared interface on creation.
 */
namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
	public ActivityDetailsPage()
	{
		InitializeComponent();

		
	}
}
