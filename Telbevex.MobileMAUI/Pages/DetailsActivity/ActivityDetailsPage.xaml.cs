
/*
 * Hosts the activity details view model as its binding context and forwards button clicks, swipes
 * and tab taps to that view model's tab navigation.
 */
namespace Telbevex.MobileMAUI.Pages.DetailsActivity;

public partial class ActivityDetailsPage : BaseContentPage
{
    ActivityDetails2_VM vm => (ActivityDetails2_VM)BindingContext;

    public ActivityDetailsPage()
    {
        // Set before InitializeComponent so the XAML bindings find the view model when they are
        // created.
        BindingContext = new ActivityDetails2_VM(false);
        InitializeComponent();
    }

    async void Clicked_Previous(object sender, EventArgs e) => await vm.MoveToPreviousTab(true);
    async void Clicked_Next(object sender, EventArgs e) => await vm.MoveToNextTab(false);

    async void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
    {
        // Any direction other than Left, including Up and Down, moves to the previous tab.
        if (e.Direction == SwipeDirection.Left) await vm.MoveToNextTab(false);
        else await vm.MoveToPreviousTab(true);
    }

    /// <summary>
    /// The tapped element's own binding context must be a BaseTabItem_VM, or the cast throws.
    /// </summary>
    async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e) => await vm.SelectAndLoadTab((Views.BaseTabItem_VM)((BindableObject)sender).BindingContext, false);
}
