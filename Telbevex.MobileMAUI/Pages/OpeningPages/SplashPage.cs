using Telbevex.MobileMAUI.Views;

namespace Telbevex.MobileMAUI.Pages.OpeningPages;

/// <summary>
/// The first page: signs the user in, then goes to team selection; shows the error when sign-in fails.
/// </summary>
public class SplashPage : BaseContentPage
{
    public SplashPage()
    {
        BindingContext = new SplashPage_VM();
        var grid = new Grid();
        grid.Children.Add(new Label { Text = "Telbevex", FontSize = 24, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center });
        // All children share the one cell. The loading and error views are added last, so they
        // draw over the title.
        grid.Children.Add(new PageLoadingView());
        grid.Children.Add(new PageErrorView());
        Content = grid;
    }
}
