// Stands in for Microsoft.Maui.Controls' resources and styles: ResourceDictionary (merged dictionaries, Source),
// Style with Setters, BasedOn and implicit styles, Trigger and DataTrigger.
using System.Collections;
using System.Runtime.CompilerServices;

namespace Microsoft.Maui.Controls;

public class ResourceDictionary : IDictionary<string, object>
{
    readonly Dictionary<string, object> own = new();
    public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();
    public Uri Source { get; set; }

    public bool TryGetValue(string key, out object value)
    {
        if (own.TryGetValue(key, out value)) return true;
        foreach (var d in MergedDictionaries.Reverse())
            if (d.TryGetValue(key, out value)) return true;
        return false;
    }
    public object this[string key]
    {
        get => TryGetValue(key, out var v) ? v : throw new KeyNotFoundException($"The resource '{key}' is not present in the dictionary.");
        set => own[key] = value;
    }
    public void Add(string key, object value) => own[key] = value;
    public void Add(Style implicitStyle) => own[implicitStyle.TargetType.FullName] = implicitStyle;
    public void Add(ResourceDictionary mergedResourceDictionary) => MergedDictionaries.Add(mergedResourceDictionary);
    public bool ContainsKey(string key) => TryGetValue(key, out _);
    public bool Remove(string key) => own.Remove(key);
    public ICollection<string> Keys => own.Keys;
    public ICollection<object> Values => own.Values;
    public int Count => own.Count;
    public bool IsReadOnly => false;
    public void Clear() => own.Clear();
    void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => own[item.Key] = item.Value;
    bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => own.Contains(item);
    void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)own).CopyTo(array, arrayIndex);
    bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => own.Remove(item.Key);
    public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => own.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

[ContentProperty(nameof(Setters))]
public sealed class Style
{
    public Style(Type targetType) => TargetType = targetType;
    public Type TargetType { get; }
    public Style BasedOn { get; set; }
    public bool ApplyToDerivedTypes { get; set; }
    public bool CanCascade { get; set; }
    public IList<Setter> Setters { get; } = new List<Setter>();
    public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();

    internal void Apply(BindableObject target)
    {
        BasedOn?.Apply(target);
        foreach (var s in Setters) s.Apply(target);
        foreach (var t in Triggers) t.Attach(target);
    }

    internal void Unapply(BindableObject target)
    {
        foreach (var t in Triggers) t.Detach(target);
        foreach (var s in Setters)
        {
            if (target.GetBinding(s.Property) is { FromStyle: true }) target.RemoveBinding(s.Property);
            if (target.styled.Contains(s.Property)) target.ClearValue(s.Property);
        }
        BasedOn?.Unapply(target);
    }
}

[ContentProperty(nameof(Value))]
public sealed class Setter
{
    public BindableProperty Property { get; set; }
    public object Value { get; set; }
    public string TargetName { get; set; }
    /// <summary>
    /// TargetName is never read, so the value always goes to the styled element itself. In MAUI, a
    /// setter's TargetName sends the value to the named element, as in visual states.
    /// </summary>
    internal void Apply(BindableObject target)
    {
        if (Value is BindingBase b) target.Bind(Property, b, BindableObject.From.Style);
        else target.Set(Property, Value, BindableObject.From.Style);
    }
}

[ContentProperty(nameof(Setters))]
public abstract class TriggerBase : BindableObject
{
    protected TriggerBase(Type targetType) => TargetType = targetType;
    public Type TargetType { get; }
    public IList<Setter> Setters { get; } = new List<Setter>();
    public object Value { get; set; }
    readonly ConditionalWeakTable<BindableObject, Dictionary<BindableProperty, object>> saved = new();

    internal abstract void Attach(BindableObject target);
    internal abstract void Detach(BindableObject target);

    internal void Evaluate(BindableObject target, object current)
    {
        bool on = current != null && Value != null && Equals(current, Conv.To(Value, current.GetType()));
        bool was = saved.TryGetValue(target, out var old);
        if (on && !was)
        {
            saved.Add(target, old = Setters.ToDictionary(s => s.Property, s => target.GetValue(s.Property)));
            foreach (var s in Setters) s.Apply(target);
        }
        else if (!on && was)
        {
            saved.Remove(target);
            foreach (var s in Setters)
            {
                if (s.Value is BindingBase) target.RemoveBinding(s.Property);
                target.Set(s.Property, old[s.Property], BindableObject.From.Style);
            }
        }
    }
}

/// <summary>
/// Triggers here only apply and restore their setters. MAUI's triggers also run EnterActions and
/// ExitActions when they turn on and off.
/// </summary>
public sealed class Trigger : TriggerBase
{
    public Trigger(Type targetType) : base(targetType) { }
    public BindableProperty Property { get; set; }
    readonly ConditionalWeakTable<BindableObject, System.ComponentModel.PropertyChangedEventHandler> hooks = new();
    internal override void Attach(BindableObject target)
    {
        System.ComponentModel.PropertyChangedEventHandler h = (s, e) => { if (e.PropertyName == Property.PropertyName) Evaluate(target, target.GetValue(Property)); };
        hooks.AddOrUpdate(target, h);
        target.PropertyChanged += h;
        Evaluate(target, target.GetValue(Property));
    }
    internal override void Detach(BindableObject target)
    {
        if (hooks.TryGetValue(target, out var h)) target.PropertyChanged -= h;
        hooks.Remove(target);
        Evaluate(target, null);
    }
}

public sealed class DataTrigger : TriggerBase
{
    public DataTrigger(Type targetType) : base(targetType)
        => watch = BindableProperty.CreateAttached("DataTriggerValue", typeof(object), typeof(DataTrigger), propertyChanged: (b, o, n) => Evaluate(b, n));
    readonly BindableProperty watch;
    public BindingBase Binding { get; set; }
    internal override void Attach(BindableObject target) => target.SetBinding(watch, Binding);
    internal override void Detach(BindableObject target) { target.RemoveBinding(watch); Evaluate(target, null); }
}
