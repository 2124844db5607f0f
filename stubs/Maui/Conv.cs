// Stands in for MAUI's XAML type converters: turns attribute strings and bound values into a property's type
// (numbers, bools, enums, Color, Brush, Thickness, CornerRadius, GridLength, LayoutOptions, Keyboard, ImageSource ...).
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

internal static class Conv
{
    public static object To(object v, Type t)
    {
        if (t == null || t == typeof(object)) return v;
        var u = Nullable.GetUnderlyingType(t);
        if (v == null) return t.IsValueType && u == null ? Activator.CreateInstance(t) : null;
        if (t.IsInstanceOfType(v)) return v;
        t = u ?? t;
        if (v is string s) return FromString(s, t);
        if (t == typeof(string)) return string.Format(CultureInfo.CurrentCulture, "{0}", v);
        if (t.IsEnum) return v is IConvertible ? Enum.ToObject(t, System.Convert.ToInt64(v)) : Enum.Parse(t, v.ToString());
        var op = Implicit(v.GetType(), t);
        if (op != null) return op.Invoke(null, new[] { v });
        if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        throw new InvalidCastException($"Cannot convert {v.GetType().Name} '{v}' to {t.Name}");
    }

    static MethodInfo Implicit(Type from, Type to) =>
        to.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(from.GetMethods(BindingFlags.Public | BindingFlags.Static))
          .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == to && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));

    public static object FromString(string s, Type t)
    {
        if (t == typeof(string) || t == typeof(object)) return s;
        s = s.Trim();
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s.Replace('|', ','), true);
        if (t == typeof(Color)) return Color.Parse(s);
        // Handles solid colors only, so a gradient string goes to Color.Parse here, while MAUI's
        // BrushTypeConverter also reads linear-gradient and radial-gradient text.
        if (t == typeof(Brush)) return new SolidColorBrush(Color.Parse(s));
        // Any double property accepts these names here, while in MAUI only FontSizeConverter reads
        // them, so a name such as Large on another double property fails there.
        if (t == typeof(double) && namedSizes.TryGetValue(s, out var size)) return size;
        if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        var named = t.GetProperty(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null)
                    ?? t.GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null);
        if (named != null && t.IsInstanceOfType(named)) return named;
        var parse = t.GetMethod("Parse", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(string) });
        if (parse != null && t.IsAssignableFrom(parse.ReturnType)) return parse.Invoke(null, new object[] { s });
        var op = Implicit(typeof(string), t);
        if (op != null) return op.Invoke(null, new object[] { s });
        var tc = TypeDescriptor.GetConverter(t);
        if (tc.CanConvertFrom(typeof(string))) return tc.ConvertFromInvariantString(s);
        throw new InvalidCastException($"Cannot convert '{s}' to {t.Name}");
    }

    /// <summary>Font sizes by name, as FontSize="Small" means on Android.</summary>
    static readonly Dictionary<string, double> namedSizes = new(StringComparer.OrdinalIgnoreCase)
        { ["Default"] = 14, ["Micro"] = 10, ["Small"] = 14, ["Medium"] = 17, ["Large"] = 22, ["Body"] = 16, ["Header"] = 14, ["Title"] = 24, ["Subtitle"] = 16, ["Caption"] = 12 };

    /// <summary>"1", "1,2", "1,2,3,4" as used by Thickness and CornerRadius.</summary>
    internal static double[] Doubles(string s) => s.Split(',', StringSplitOptions.TrimEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
}
