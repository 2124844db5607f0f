/*
 * Reusable content view whose layout comes from XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace Telbevex.MobileMAUI.Views.DAD;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SIMObjectSummaryView : ContentView
{
    public SIMObjectSummaryView()
    {
        // Builds the XAML-defined children; named elements are null before this call.
        InitializeComponent();
    }
}
