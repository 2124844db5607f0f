/*
 * Code-behind for the signoffs view; its constructor only builds the XAML-defined layout through
 * InitializeComponent.
 */
using Telbevex.Base.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using UraniumUI.Material.Controls;

namespace Telbevex.MobileMAUI.Views.DataCarousel
{
    public partial class SignoffsView : ContentView
    {
        public SignoffsView()
        {
            InitializeComponent();
        }
    }
}
