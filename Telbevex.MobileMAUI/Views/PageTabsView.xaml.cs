/*
 * Code-behind for a MAUI content view whose visuals come from its XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Telbevex.TrafficRouter.MobileAE;
namespace Telbevex.MobileMAUI.Views
{
    public partial class PageTabsView : ContentView
    {
        public PageTabsView()
        {
            // Builds the XAML-defined content; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
