/*
 * Code-behind for a MAUI ContentView whose constructor only builds the layout declared in its
 * XAML.
 */
using Telbevex.MobileMAUI.Views.DataCarousel;
using Telbevex.TrafficRouter.MobileTelbevex;
using Microsoft.Maui.Controls.Shapes;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.TrafficRouter.BaseSQLite;
namespace Telbevex.MobileMAUI.Views.Signoffs;

public partial class SignoffsView : ContentView
{
    public SignoffsView()
    {
        // Named XAML elements stay null until this call runs.
        InitializeComponent();
    }
}
