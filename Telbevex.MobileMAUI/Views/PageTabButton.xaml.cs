/*
 * Reusable MAUI content view whose constructor builds its XAML-declared layout.
 */
namespace Telbevex.MobileMAUI.Views;

public partial class PageTabButton : ContentView
{
	public PageTabButton()
	{
		InitializeComponent();
	}
}
