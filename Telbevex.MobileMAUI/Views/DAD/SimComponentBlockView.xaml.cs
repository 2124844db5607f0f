/*
 * Code-behind for a MAUI content view whose layout is defined in compiled XAML.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Telbevex.MobileMAUI.Views.DAD;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SimComponentBlockView: ContentView
{
    public SimComponentBlockView()
    {
        // Builds the children defined in XAML; without this call the view stays empty.
        InitializeComponent();
    }
}
