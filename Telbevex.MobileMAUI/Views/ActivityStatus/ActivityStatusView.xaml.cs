/*
 * Code-behind for a content view; its constructor only loads the XAML-defined layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using Colors = Microsoft.Maui.Graphics.Colors;
using Color = Microsoft.Maui.Graphics.Color;
using Font = Microsoft.Maui.Font;
using Microsoft.Maui.Graphics;
using Telbevex.Base.Objects;
using Telbevex.Base;

namespace Telbevex.MobileMAUI.Views.ActivityStatus;

public partial class ActivityStatusView : ContentView
{
	public ActivityStatusView()
	{
        // This call must run first so the XAML-declared child elements exist before the view is
        // used.
        InitializeComponent();
    }
}
