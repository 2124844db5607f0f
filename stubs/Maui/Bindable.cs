// Stands in for Microsoft.Maui.Controls' bindable objects and data binding (BindableObject, BindableProperty,
// BindingBase, Binding, AppThemeBinding, IValueConverter): a plain binding engine over INotifyPropertyChanged.
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui.Controls;

/// <summary>
/// Keeps each object's property values and bindings for the app's UI classes. SetValue and every
/// binding write go through Set, which converts, coerces, validates and stores the value, then runs
/// the change callbacks. A new BindingContext re-applies the object's bindings and is handed on to
/// each child that has not set its own. Binding walks a dotted or indexed path by reflection,
/// subscribes to PropertyChanged at each step, and in two-way modes writes target values back to
/// the last property on the path.
/// </summary>
public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
public delegate object CoerceValueDelegate(BindableObject bindable, object value);
public delegate object CreateDefaultValueDelegate(BindableObject bindable);
public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

public interface IValueConverter
{
    object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
}

public sealed class BindableProperty
{
    public string PropertyName { get; private init; }
    public Type ReturnType { get; private init; }
    public Type DeclaringType { get; private init; }
    public object DefaultValue { get; private init; }
    public BindingMode DefaultBindingMode { get; private init; }
    internal BindingPropertyChangedDelegate Changed;
    internal ValidateValueDelegate Validate;
    internal CoerceValueDelegate Coerce;
    internal CreateDefaultValueDelegate Creator;
    internal bool IsChild; // the value is a child element of the owner

    /// <summary>
    /// The propertyChanging argument is accepted but never stored or called in this stub, unlike
    /// MAUI, which invokes it before the value changes.
    /// </summary>
    public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
        ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
        CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        => new() { PropertyName = propertyName, ReturnType = returnType, DeclaringType = declaringType,
            DefaultValue = defaultValue ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null),
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
            Validate = validateValue, Changed = propertyChanged, Coerce = coerceValue, Creator = defaultValueCreator };

    public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
        ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
        CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        => Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator);

    internal static BindableProperty Child(string name, Type returnType, Type declaringType, BindingPropertyChangedDelegate changed = null)
    { var p = Create(name, returnType, declaringType, propertyChanged: changed); p.IsChild = true; return p; }

    public override string ToString() => PropertyName;
}

public class BindableObject : INotifyPropertyChanged
{
    internal enum From { Local, Binding, Style, Inherit }
    readonly Dictionary<BindableProperty, object> values = new();
    readonly Dictionary<BindableProperty, BindingBase> bindings = new();
    internal readonly HashSet<BindableProperty> styled = new();
    internal object inheritedContext;
    bool contextLocal;

    public event PropertyChangedEventHandler PropertyChanged;
    public event EventHandler BindingContextChanged;

    public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject));
    public object BindingContext { get => GetValue(BindingContextProperty); set => SetValue(BindingContextProperty, value); }

    public object GetValue(BindableProperty property)
    {
        lock (values)
        {
            if (values.TryGetValue(property, out var v)) return v;
            if (property.Creator == null) return property.DefaultValue;
            return values[property] = property.Creator(this);
        }
    }

    public void SetValue(BindableProperty property, object value) => Set(property, value, From.Local);
    public bool IsSet(BindableProperty property) { lock (values) return values.ContainsKey(property); }

    public void ClearValue(BindableProperty property)
    {
        if (property == BindingContextProperty) { contextLocal = false; Set(property, inheritedContext, From.Inherit); return; }
        object old;
        lock (values) { if (!values.Remove(property, out old)) return; styled.Remove(property); }
        Changed(property, old, GetValue(property));
    }

    public void SetBinding(BindableProperty targetProperty, BindingBase binding) => Bind(targetProperty, binding, From.Local);

    internal void Bind(BindableProperty p, BindingBase binding, From from)
    {
        lock (values) { if (from == From.Style && bindings.ContainsKey(p) && !styled.Contains(p)) return; }
        RemoveBinding(p);
        var b = binding.Clone();
        b.Target = this; b.Property = p; b.FromStyle = from == From.Style;
        lock (values) bindings[p] = b;
        b.Apply();
    }

    public void RemoveBinding(BindableProperty property)
    {
        BindingBase b;
        lock (values) bindings.Remove(property, out b);
        b?.Detach();
    }

    internal BindingBase GetBinding(BindableProperty p) { lock (values) return bindings.GetValueOrDefault(p); }
    internal BindableProperty[] SetProps() { lock (values) return values.Keys.ToArray(); }
    internal BindingBase[] Bindings() { lock (values) return bindings.Values.ToArray(); }

    internal void Set(BindableProperty p, object value, From from)
    {
        // A conversion that throws is dropped only for values coming from a binding; for a local
        // SetValue the exception propagates, whereas MAUI logs a warning and ignores a value it
        // cannot convert.
        try { value = Conv.To(value, p.ReturnType); }
        catch (Exception) when (from == From.Binding) { return; }
        // Coercion runs before validation here, so the validator sees the coerced value; MAUI
        // validates the incoming value first and coerces afterwards.
        if (p.Coerce != null) value = p.Coerce(this, value);
        if (p.Validate != null && !p.Validate(this, value)) throw new ArgumentException($"Value is an invalid value for {p.PropertyName}");
        object old; BindingBase b;
        lock (values)
        {
            bool has = values.TryGetValue(p, out old);
            if (from == From.Style && has && !styled.Contains(p)) return;
            if (!has) old = GetValue(p);
            if (from == From.Style) styled.Add(p); else styled.Remove(p);
            values[p] = value;
            bindings.TryGetValue(p, out b);
        }
        if (from == From.Local && b != null && b.EffectiveMode is BindingMode.OneWay or BindingMode.OneTime) RemoveBinding(p);
        if (p == BindingContextProperty && from != From.Inherit) contextLocal = true;
        if (!Equals(old, value)) Changed(p, old, value);
        if (from != From.Binding && b != null && b.EffectiveMode is BindingMode.TwoWay or BindingMode.OneWayToSource) b.Push(value);
    }

    void Changed(BindableProperty p, object old, object value)
    {
        if (p.IsChild && this is Element owner)
        {
            if (old is Element oe && oe.Parent == owner) oe.Parent = null;
            if (value is Element ne) ne.Parent = owner;
        }
        p.Changed?.Invoke(this, old, value);
        if (p == BindingContextProperty) ContextChanged();
        OnPropertyChanged(p.PropertyName);
        PhoneChanged();
    }

    internal virtual void PhoneChanged() { }

    void ContextChanged()
    {
        BindingBase[] all;
        lock (values) all = bindings.Values.Where(b => b.Property != BindingContextProperty).ToArray();
        foreach (var b in all) b.Apply();
        foreach (var k in InheritKids.ToArray()) k.Inherit(BindingContext);
        OnBindingContextChanged();
    }

    internal void Inherit(object context)
    {
        inheritedContext = context;
        var b = GetBinding(BindingContextProperty);
        if (b != null) b.Apply();
        else if (!contextLocal) Set(BindingContextProperty, context, From.Inherit);
    }

    internal virtual IEnumerable<BindableObject> InheritKids => Array.Empty<BindableObject>();

    internal static BindableProperty P<TOwner>(string name, Type type, object def = null, BindingMode mode = BindingMode.OneWay, BindingPropertyChangedDelegate changed = null)
        => BindableProperty.Create(name, type, typeof(TOwner), def, mode, propertyChanged: changed);

    protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

public abstract class BindingBase
{
    public BindingMode Mode { get; set; }
    public object FallbackValue { get; set; }
    public object TargetNullValue { get; set; }
    public string StringFormat { get; set; }
    internal BindableObject Target;
    internal BindableProperty Property;
    internal bool FromStyle;
    internal BindingMode EffectiveMode => Mode == BindingMode.Default ? Property.DefaultBindingMode : Mode;
    internal BindingBase Clone() { var c = (BindingBase)MemberwiseClone(); c.Target = null; c.Property = null; c.Init(); return c; }
    internal virtual void Init() { }
    internal abstract void Apply();
    internal virtual void Detach() { }
    internal virtual void Push(object value) { }
    internal void SetTarget(object v) => Target.Set(Property, v, FromStyle ? BindableObject.From.Style : BindableObject.From.Binding);
}

public sealed class Binding : BindingBase
{
    public static readonly string SelfPath = ".";
    public string Path { get; set; } = ".";
    public IValueConverter Converter { get; set; }
    public object ConverterParameter { get; set; }
    public object Source { get; set; }
    public string UpdateSourceEventName { get; set; }
    public Binding() { }
    public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null)
    { Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; Source = source; }

    List<(INotifyPropertyChanged obj, PropertyChangedEventHandler h)> subs = new();
    object lastObj; PropertyInfo lastProp; object[] lastIndex;
    bool pushing, applied;

    internal override void Init() { subs = new(); lastObj = null; lastProp = null; }

    internal override void Detach() { foreach (var (o, h) in subs) o.PropertyChanged -= h; subs.Clear(); }

    static IEnumerable<string> Parts(string path)
    {
        foreach (var seg in (path ?? ".").Trim().Split('.', StringSplitOptions.RemoveEmptyEntries))
        {
            var s = seg.Trim(); int i = s.IndexOf('[');
            if (i < 0) { yield return s; continue; }
            if (i > 0) yield return s[..i];
            foreach (var ix in s[i..].Split('[', StringSplitOptions.RemoveEmptyEntries)) yield return "[" + ix.TrimEnd(']');
        }
    }

    internal override void Apply()
    {
        if (EffectiveMode == BindingMode.OneTime && applied) return;
        Detach();
        var source = Source ?? (Property == BindableObject.BindingContextProperty ? Target.inheritedContext : Target.BindingContext);
        if (source == null) { lastObj = null; SetTarget(FallbackValue ?? Property.DefaultValue); return; }
        object obj = source; bool ok = true; lastObj = null; lastProp = null;
        foreach (var part in Parts(Path))
        {
            if (obj == null) { ok = false; break; }
            if (obj is INotifyPropertyChanged npc && EffectiveMode != BindingMode.OneTime)
            {
                string name = part[0] == '[' ? null : part;
                PropertyChangedEventHandler h = (s, e) =>
                {
                    if (pushing || !(string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name || (name == null && e.PropertyName.StartsWith("Item")))) return;
                    if (MainThread.IsMainThread) Apply(); else MainThread.BeginInvokeOnMainThread(Apply);
                };
                npc.PropertyChanged += h; subs.Add((npc, h));
            }
            lastObj = obj;
            if (!Member(obj, part, out lastProp, out lastIndex, out obj)) { ok = false; break; }
        }
        applied = true;
        if (EffectiveMode == BindingMode.OneWayToSource) { Push(Target.GetValue(Property)); return; }
        if (!ok) { SetTarget(FallbackValue ?? Property.DefaultValue); return; }
        object v = obj;
        if (Converter != null) v = Converter.Convert(v, Property.ReturnType, ConverterParameter, CultureInfo.CurrentUICulture);
        if (v == null && TargetNullValue != null) v = TargetNullValue;
        if (StringFormat != null && v != null) v = string.Format(StringFormat, v);
        SetTarget(v);
    }

    static bool Member(object obj, string part, out PropertyInfo prop, out object[] index, out object value)
    {
        var t = obj.GetType(); index = null; value = null;
        if (part[0] == '[')
        {
            string key = part[1..];
            prop = t.GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1 && (p.GetIndexParameters()[0].ParameterType == typeof(int) ? int.TryParse(key, out _) : p.GetIndexParameters()[0].ParameterType == typeof(string)));
            if (prop == null && obj is IList l && int.TryParse(key, out int n)) { if (n >= l.Count) return false; value = l[n]; return true; }
            if (prop == null) return false;
            index = new[] { Conv.To(key, prop.GetIndexParameters()[0].ParameterType) };
            if (obj is IList il && index[0] is int k && k >= il.Count) return false;
            try { value = prop.GetValue(obj, index); return true; } catch (TargetInvocationException) { return false; }
        }
        prop = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == part && p.GetIndexParameters().Length == 0);
        if (prop == null) return false;
        value = prop.GetValue(obj); return true;
    }

    internal override void Push(object value)
    {
        if (lastObj == null || lastProp == null || !lastProp.CanWrite) return;
        if (Converter != null) value = Converter.ConvertBack(value, lastProp.PropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
        pushing = true;
        try { lastProp.SetValue(lastObj, Conv.To(value, lastProp.PropertyType), lastIndex); }
        catch (Exception) { }
        finally { pushing = false; }
    }
}

/// <summary>The value for the current app theme (Application.UserAppTheme, else RequestedTheme), re-applied when it changes.</summary>
public sealed class AppThemeBinding : BindingBase
{
    public object Light { get; set; }
    public object Dark { get; set; }
    public object Default { get; set; }
    bool hooked;
    internal override void Init() => hooked = false;
    internal override void Apply()
    {
        if (!hooked) { hooked = true; Application.ThemeChanged += Reapply; }
        SetTarget(Application.Theme == ApplicationModel.AppTheme.Dark ? Dark ?? Default : Light ?? Default);
    }
    void Reapply() { if (Target?.GetBinding(Property) == this) Apply(); }
    internal override void Detach() { Application.ThemeChanged -= Reapply; hooked = false; }
}

/// <summary>A binding through a getter (typed binding): re-read whenever the source says any property changed.</summary>
internal sealed class FuncBinding<TSource, TProperty> : BindingBase
{
    public Func<TSource, TProperty> Getter;
    public object Source;
    INotifyPropertyChanged watched;
    internal override void Init() => watched = null;
    internal override void Apply()
    {
        Detach();
        var src = Source ?? (Property == BindableObject.BindingContextProperty ? Target.inheritedContext : Target.BindingContext);
        watched = src as INotifyPropertyChanged;
        if (watched != null) watched.PropertyChanged += Changed;
        SetTarget(src is TSource s ? Getter(s) ?? TargetNullValue : FallbackValue ?? Property.DefaultValue);
    }
    void Changed(object sender, PropertyChangedEventArgs e) { if (MainThread.IsMainThread) Apply(); else MainThread.BeginInvokeOnMainThread(Apply); }
    internal override void Detach() { if (watched != null) watched.PropertyChanged -= Changed; watched = null; }
}

/// <summary>A {DynamicResource key}: looked up through the element's parents and Application.Current.Resources each time the element moves.</summary>
internal sealed class DynamicResourceBinding : BindingBase
{
    public string Key;
    internal override void Apply()
    {
        if (Target is Element e && e.TryFindResource(Key, out var v)) SetTarget(v);
    }
}

public static class BindableObjectExtensions
{
    public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
        => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
    /// <summary>
    /// The converter and converterParameter arguments are ignored, and StringFormat is stored but
    /// never applied by FuncBinding; MAUI's typed bindings apply both the converter and the format.
    /// </summary>
    public static void SetBinding<TSource, TProperty>(this BindableObject self, BindableProperty targetProperty, Func<TSource, TProperty> getter, BindingMode mode = BindingMode.Default,
        IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null, object fallbackValue = null, object targetNullValue = null)
        => self.SetBinding(targetProperty, new FuncBinding<TSource, TProperty> { Getter = getter, Mode = mode, Source = source, FallbackValue = fallbackValue, TargetNullValue = targetNullValue, StringFormat = stringFormat });
    public static void SetAppThemeColor(this BindableObject self, BindableProperty targetProperty, Graphics.Color light, Graphics.Color dark)
        => self.SetBinding(targetProperty, new AppThemeBinding { Light = light, Dark = dark });
}
