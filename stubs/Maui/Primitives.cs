// Stands in for MAUI's value types and enums (Microsoft.Maui: Thickness, CornerRadius, GridLength, TextAlignment,
// Keyboard, Easing, Font, IView; Microsoft.Maui.Controls: LayoutOptions, FontAttributes, StackOrientation ...).
using System.Globalization;

namespace Microsoft.Maui
{
    /// <summary>
    /// Both interfaces are empty here, while MAUI's IView and IElement declare the layout, handler
    /// and parent members that its handlers use.
    /// </summary>
    public interface IView { }
    public interface IElement { }

    public struct Thickness
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public static Thickness Parse(string s)
        {
            var d = Controls.Conv.Doubles(s);
            return d.Length switch { 1 => new(d[0]), 2 => new(d[0], d[1]), _ => new(d[0], d[1], d[2], d[3]) };
        }
        public static implicit operator Thickness(double uniformSize) => new(uniformSize);
        public override string ToString() => $"{Left},{Top},{Right},{Bottom}";
    }

    public struct CornerRadius
    {
        public double TopLeft { get; }
        public double TopRight { get; }
        public double BottomLeft { get; }
        public double BottomRight { get; }
        public CornerRadius(double uniformRadius) : this(uniformRadius, uniformRadius, uniformRadius, uniformRadius) { }
        public CornerRadius(double topLeft, double topRight, double bottomLeft, double bottomRight) { TopLeft = topLeft; TopRight = topRight; BottomLeft = bottomLeft; BottomRight = bottomRight; }
        public static CornerRadius Parse(string s) { var d = Controls.Conv.Doubles(s); return d.Length == 1 ? new(d[0]) : new(d[0], d[1], d[2], d[3]); }
        public static implicit operator CornerRadius(double uniformRadius) => new(uniformRadius);
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public readonly struct GridLength
    {
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public static readonly GridLength Auto = new(1, GridUnitType.Auto);
        public static readonly GridLength Star = new(1, GridUnitType.Star);
        public static GridLength Parse(string s)
        {
            s = s.Trim();
            if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return Auto;
            if (s.EndsWith('*')) return new(s.Length == 1 ? 1 : double.Parse(s[..^1], CultureInfo.InvariantCulture), GridUnitType.Star);
            return new(double.Parse(s, CultureInfo.InvariantCulture));
        }
        public static implicit operator GridLength(double absoluteValue) => new(absoluteValue);
    }

    public enum TextAlignment { Start, Center, End, Justify }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum Aspect { AspectFit, AspectFill, Fill, Center }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum ScrollBarVisibility { Default, Always, Never }

    /// <summary>
    /// Keyboard here names no input kind: Default and Numeric are just two bare instances. MAUI's
    /// Keyboard also offers Email, Telephone, Url and others, and each one changes the soft
    /// keyboard.
    /// </summary>
    public class Keyboard
    {
        public static Keyboard Default { get; } = new();
        public static Keyboard Numeric { get; } = new();
    }

    /// <summary>
    /// Easing here wraps no curve function, so BounceOut is only a marker. MAUI's Easing maps
    /// animation progress through a function.
    /// </summary>
    public class Easing
    {
        public static readonly Easing BounceOut = new();
    }

    /// <summary>Named by the app only through a using alias.</summary>
    public readonly struct Font { }
}

namespace Microsoft.Maui.Controls
{
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    public enum StackOrientation { Vertical, Horizontal }
    public enum LayoutAlignment { Start, Center, End, Fill }
    public enum SelectionMode { None, Single, Multiple }
    public enum ItemSizingStrategy { MeasureAllItems, MeasureFirstItem }
    public enum ItemsLayoutOrientation { Vertical, Horizontal }
    public enum SwipeDirection { Right = 1, Left = 2, Up = 4, Down = 8 }
    public enum ToolbarItemOrder { Default, Primary, Secondary }
    public enum FlyoutBehavior { Disabled, Flyout, Locked }

    public readonly struct LayoutOptions
    {
        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public static readonly LayoutOptions Start = new(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new(LayoutAlignment.Fill, true);
    }
}
