/*
 * Code-behind for a MAUI content view whose layout comes from compiled XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Telbevex.MobileMAUI.Views.DAD
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimObjectFilesView : ContentView
    {
        public SimObjectFilesView()
        {
            // Builds the view's controls from its XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}
