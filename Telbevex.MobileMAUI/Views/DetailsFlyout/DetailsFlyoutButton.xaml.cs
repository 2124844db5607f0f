/*
 * Code-behind for a XAML-defined content view; its constructor only loads the markup.
 */
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;

namespace Telbevex.MobileMAUI.Views.DetailsFlyout;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DetailsFlyoutButton : ContentView
{
    public DetailsFlyoutButton()
    {
        // Creates the XAML-declared children; named elements stay null until this runs.
        InitializeComponent();
    }
}
