/*
 * Defines a content view whose layout and children come from its paired XAML markup, loaded when
 * the constructor calls InitializeComponent.
 */
namespace Telbevex.MobileMAUI.Popups.PageMenu;

public partial class PageMenuButton : global::Microsoft.Maui.Controls.ContentView
{
    public PageMenuButton()
    {
        InitializeComponent();
    }
}
