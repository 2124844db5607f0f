/*
 * Code-behind that builds a XAML-defined content view through InitializeComponent when the view is
 * constructed.
 */
using InputKit.Shared.Validations;

namespace Telbevex.MobileMAUI.Views.DataFlat;

public partial class DataFlatView : ContentView
{
    public DataFlatView()
    {
        InitializeComponent();
    }

    private void OnCarouselViewScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
    }
}
