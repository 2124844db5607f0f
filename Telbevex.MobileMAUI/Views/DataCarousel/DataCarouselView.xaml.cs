/*
 * Code-behind for a XAML content view that builds its compiled markup when constructed and defines
 * a handler for items-view scroll events.
 */
using Telbevex.MobileMAUI.Views.DataCarousel;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Telbevex.MobileMAUI.Views.DataCarousel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataCarouselView : ContentView
    {
        public DataCarouselView()
        {
            // Creates the elements declared in the paired XAML, which the XamlCompilation
            // attribute has compiled in advance rather than parsing at run time.
            InitializeComponent();
        }
        private void OnCarouselViewScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
        }



    }
}
