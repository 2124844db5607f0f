/*
 * A team row on the team selection page: a fixed MaterialIcons glyph, then Text1 and Text2 in two
 * labels. The bindable properties push each new value into their label through change callbacks,
 * so the labels show whatever the binding supplies. A tap awaits the tap animation and then raises
 * GlyphSelectTeamButtonWasTapped with the row as sender.
 */
namespace Telbevex.MobileMAUI.Views;

/// <summary>
/// A team row of the team selection page: the team's name (Text1) and the user's role initials in it (Text2); raises GlyphSelectTeamButtonWasTapped when tapped.
/// </summary>
public class GlyphSelectTeamButton : ContentView
{
    /// <summary>
    /// Each property writes only its own label, so Text1 and Text2 can change independently.
    /// </summary>
    public static readonly BindableProperty Text1Property = BindableProperty.Create(nameof(Text1), typeof(string), typeof(GlyphSelectTeamButton), propertyChanged: (b, o, n) => ((GlyphSelectTeamButton)b).label1.Text = (string)n);
    public static readonly BindableProperty Text2Property = BindableProperty.Create(nameof(Text2), typeof(string), typeof(GlyphSelectTeamButton), propertyChanged: (b, o, n) => ((GlyphSelectTeamButton)b).label2.Text = (string)n);

    public string Text1 { get => (string)GetValue(Text1Property); set => SetValue(Text1Property, value); }
    public string Text2 { get => (string)GetValue(Text2Property); set => SetValue(Text2Property, value); }

    public event EventHandler GlyphSelectTeamButtonWasTapped;

    readonly Label label1 = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 16 };
    /// <summary>
    /// The second label is smaller and grey so that Text2 reads as secondary to Text1.
    /// </summary>
    readonly Label label2 = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 12, TextColor = Colors.DarkGray };

    public GlyphSelectTeamButton()
    {
        var row = new HorizontalStackLayout { Spacing = 8, Padding = new Thickness(5, 8) };
        // Unlike GlyphAndTextButton, the glyph is fixed here and has no bindable property.
        row.Children.Add(new Image { Source = new FontImageSource { FontFamily = "MaterialIcons", Glyph = "\ue7ef", Color = Colors.DodgerBlue }, HeightRequest = 24, WidthRequest = 24 });
        row.Children.Add(label1);
        row.Children.Add(label2);
        Content = row;
        var tap = new TapGestureRecognizer();
        // The event is raised only after AnimateTap's task completes, and not at all when no
        // handler is attached.
        tap.Tapped += async (s, e) => { await VisualElementHelpers.AnimateTap(this); GlyphSelectTeamButtonWasTapped?.Invoke(this, e); };
        GestureRecognizers.Add(tap);
    }
}
