/*
 * Forwards taps on three buttons to the bound GeoCell_VM: the first two call Map with index 0 or
 * 1, and the third calls Update.
 */
namespace Telbevex.MobileMAUI.Views.GeoCoords;
using Telbevex.MobileMAUI.Views.DataCarousel;

public partial class GeoCoordsView : ContentView
{
    public GeoCoordsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The cast requires BindingContext to be a GeoCell_VM.
    /// </summary>
    async void Btn1_Tapped(object? sender, EventArgs e) => await ((GeoCell_VM)BindingContext).Map(0);
    async void Btn2_Tapped(object? sender, EventArgs e) => await ((GeoCell_VM)BindingContext).Map(1);
    async void Btn3_Tapped(object? sender, EventArgs e) => await ((GeoCell_VM)BindingContext).Update();
}
