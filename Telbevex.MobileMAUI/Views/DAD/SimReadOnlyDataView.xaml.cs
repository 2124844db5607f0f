/*
 * Code-behind for a MAUI content view whose XAML is compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Telbevex.MobileMAUI.Views.DAD;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SimReadOnlyDataView : ContentView
{
	public SimReadOnlyDataView()
	{
		// Loads the XAML-defined content into this view.
		InitializeComponent();
	}
}
