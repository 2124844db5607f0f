using System.Collections;
using System.Globalization;
using Telbevex.Base;
using Telbevex.Base.Objects;

namespace Telbevex.MobileMAUI.Resources.Converters;

// The value converters App.xaml names. One-way: ConvertBack is not used.
public abstract class OneWayConverter : IValueConverter
{
    /// <summary>
    /// ConvertBack always throws NotSupportedException, so these converters only suit one-way
    /// bindings.
    /// </summary>
    public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>An activity state (int) to the colour of its state group in the current team.</summary>
public class ActivityStateToColorFullConverter : OneWayConverter
{
    protected virtual float Alpha => 1f;
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null value, a missing app or GroupedActivityStates, or a state with no scope gives
        // DodgerBlue. A value that cannot convert to an int throws.
        var scope = value == null ? null : ((App)Application.Current)?.GroupedActivityStates?.GetScopeForState((ActivityInstance.State)System.Convert.ToInt32(value));
        // The alpha byte is (int)(255 * Alpha): 1 gives 255, 0.3 gives 76 (76.5 truncated).
        return scope == null ? Colors.DodgerBlue.WithAlpha(Alpha) : Color.FromRgba(scope.colorR, scope.colorG, scope.colorB, (int)(255 * Alpha));
    }
}

/// <summary>As ActivityStateToColorFull, faded (for backgrounds).</summary>
public class ActivityStateToColorSemiConverter : ActivityStateToColorFullConverter
{
    protected override float Alpha => 0.3f;
}

/// <summary>True to the height given as parameter (or automatic), false to 0.</summary>
public class BoolToHeight : OneWayConverter
{
    /// <summary>
    /// -1 is the MAUI value for an unset, automatic size request. The parameter is parsed with
    /// invariant culture, so "40.5" reads the same in every locale. Anything other than true, null
    /// included, gives 0.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is true ? (parameter == null ? -1d : System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture)) : 0d;
}

public class BoolNotConverter : OneWayConverter
{
    /// <summary>
    /// Null and non-bool values give true.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);
}

public class IntToBoolConverter : OneWayConverter
{
    /// <summary>
    /// Null gives false. A value that cannot convert to an int, such as a non-numeric string,
    /// throws.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null && System.Convert.ToInt32(value) != 0;
}

public class ListHasItemsConverter : OneWayConverter
{
    /// <summary>
    /// Only the first element is checked. A string is IEnumerable too, so any non-empty string
    /// gives true.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is IEnumerable list && list.GetEnumerator().MoveNext();
}

/// <summary>A pivot node's object type to its glyph (MaterialIcons).</summary>
public class PivotNodeTypeToGlyphConverter : OneWayConverter
{
    /// <summary>
    /// Values that are not ObjTypes share the fallback glyph with unlisted types.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is ObjTypes type ? type switch { ObjTypes.ActivityInstance => "\ue294", ObjTypes.DADXObj => "\ueb36", ObjTypes.UserDrivenEvent => "\ue0b9", _ => "\ue2c7" } : "\ue2c7";
}

/// <summary>An (r, g, b) tuple to its colour.</summary>
public class TupleIntToColorConverter : OneWayConverter
{
    /// <summary>
    /// Only a Tuple&lt;int, int, int&gt; matches. A ValueTuple or any other value gives
    /// Transparent.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is Tuple<int, int, int> rgb ? Color.FromRgb(rgb.Item1, rgb.Item2, rgb.Item3) : Colors.Transparent;
}

/// <summary>True when there is a value (shows what the value belongs to).</summary>
public class ValueNullBoolConverter : OneWayConverter
{
    /// <summary>
    /// True for any non-null value, the empty string included.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;
}

/// <summary>True when there is no value (shows the placeholder).</summary>
public class ValueNotNullBoolConverter : OneWayConverter
{
    /// <summary>
    /// True only for null. An empty string gives false.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null;
}

/// <summary>True when the text is missing (shows the "(no value)" placeholder).</summary>
public class StringNotNullOrEmptyBoolConverter : OneWayConverter
{
    /// <summary>
    /// Non-string values count as missing here, because "as string" turns them into null.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string);
}

/// <summary>True when there is text (shows the label holding it).</summary>
public class StringNullOrEmptyBoolConverter : OneWayConverter
{
    /// <summary>
    /// Non-string values give false, because "as string" turns them into null.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);
}

/// <summary>A colour name or #hex to its colour.</summary>
public class StringToColorConverter : OneWayConverter
{
    /// <summary>
    /// Text starting with '#' is parsed as hex. Otherwise it is looked up case-insensitively as a
    /// public static field of Colors, so "red" gives Colors.Red. Unknown names and empty or
    /// non-string values give Transparent.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is string s && s.Length > 0
            ? (s.StartsWith('#') ? Color.FromArgb(s) : typeof(Colors).GetField(s, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase)?.GetValue(null) as Color ?? Colors.Transparent)
            : Colors.Transparent;
}
