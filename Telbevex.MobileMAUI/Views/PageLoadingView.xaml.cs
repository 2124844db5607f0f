/*
 * Code-behind for a reusable content view whose layout is declared in XAML.
 */
namespace Telbevex.MobileMAUI.Views;

public partial class PageLoadingView : ContentView
{
	public PageLoadingView()
	{
		// Builds the XAML-declared elements; named children exist only after this call.
		InitializeComponent();
	}
}
