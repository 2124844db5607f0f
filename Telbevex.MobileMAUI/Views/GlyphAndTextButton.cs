/*
 * A bordered row of a MaterialIcons glyph and a text that can be reused across pages. The bindable
 * properties copy each new value into the private FontImageSource and Label through their change
 * callbacks. A tap awaits the tap animation and only then raises the event, so handlers run after
 * the animation task ends.
 */
namespace Telbevex.MobileMAUI.Views;

/// <summary>
/// A bordered button showing a glyph (MaterialIcons) and a text; raises GlyphAndTextButtonWasTapped when tapped.
/// </summary>
public class GlyphAndTextButton : ContentView
{
    /// <summary>
    /// The callback runs only when the value changes, so the glyph and text stay empty until they
    /// are first set.
    /// </summary>
    public static readonly BindableProperty GlyphIconProperty = BindableProperty.Create(nameof(GlyphIcon), typeof(string), typeof(GlyphAndTextButton), propertyChanged: (b, o, n) => ((GlyphAndTextButton)b).glyph.Glyph = (string)n);
    public static readonly BindableProperty PrimaryTextProperty = BindableProperty.Create(nameof(PrimaryText), typeof(string), typeof(GlyphAndTextButton), propertyChanged: (b, o, n) => ((GlyphAndTextButton)b).label.Text = (string)n);

    public string GlyphIcon { get => (string)GetValue(GlyphIconProperty); set => SetValue(GlyphIconProperty, value); }
    public string PrimaryText { get => (string)GetValue(PrimaryTextProperty); set => SetValue(PrimaryTextProperty, value); }

    public event EventHandler GlyphAndTextButtonWasTapped;

    /// <summary>
    /// Field initializers run before the constructor body, so the image and label already exist
    /// when the layout adds them and when the callbacks write to them.
    /// </summary>
    readonly FontImageSource glyph = new FontImageSource { FontFamily = "MaterialIcons", Color = Colors.DodgerBlue };
    readonly Label label = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 16 };

    public GlyphAndTextButton()
    {
        var row = new HorizontalStackLayout { Spacing = 8, Padding = new Thickness(10, 6) };
        row.Children.Add(new Image { Source = glyph, HeightRequest = 24, WidthRequest = 24 });
        row.Children.Add(label);
        Content = new Border { Content = row, Margin = new Thickness(10, 4) };
        var tap = new TapGestureRecognizer();
        // The event's sender is the button itself, and nothing is raised when there are no
        // subscribers.
        tap.Tapped += async (s, e) => { await VisualElementHelpers.AnimateTap(this); GlyphAndTextButtonWasTapped?.Invoke(this, e); };
        GestureRecognizers.Add(tap);
    }
}
