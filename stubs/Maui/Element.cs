// Stands in for Microsoft.Maui.Controls' element tree: Element (Parent, name scope, resource lookup),
// VisualElement, View, gesture recognizers and the child collection that parents what it holds.
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

/// <summary>A list whose items become children of its owner (Layout.Children, GestureRecognizers, ToolbarItems ...).</summary>
public class ElementCollection<T> : ObservableCollection<T>
{
    readonly Element owner;
    internal ElementCollection(Element owner) => this.owner = owner;
    protected override void InsertItem(int index, T item) { base.InsertItem(index, item); if (item is Element e) e.Parent = owner; owner.PhoneChanged(); }
    protected override void SetItem(int index, T item) { Drop(this[index]); base.SetItem(index, item); if (item is Element e) e.Parent = owner; owner.PhoneChanged(); }
    protected override void RemoveItem(int index) { Drop(this[index]); base.RemoveItem(index); owner.PhoneChanged(); }
    protected override void ClearItems() { foreach (var i in this) Drop(i); base.ClearItems(); owner.PhoneChanged(); }
    void Drop(T item) { if (item is Element e && e.Parent == owner) e.Parent = null; }
}

public class Element : BindableObject, IElement
{
    Element parent;
    internal Dictionary<string, object> Names; // the name scope of a XAML root or template instance
    public string StyleId { get; set; }

    public Element Parent
    {
        get => parent;
        set
        {
            if (parent == value) return;
            parent = value;
            if (value != null) Inherit(value.BindingContext);
            Refresh();
            PhoneChanged();
        }
    }

    /// <summary>Re-resolves what depends on the ancestors (dynamic resources, implicit styles), down the tree.</summary>
    internal virtual void Refresh()
    {
        foreach (var b in Bindings().OfType<DynamicResourceBinding>()) b.Apply();
        foreach (var k in Kids.ToArray()) k.Refresh();
    }

    /// <summary>Lets go of the sources a dropped view listens to (its bindings and item sources), down the tree.</summary>
    internal virtual void Unbind()
    {
        foreach (var b in Bindings()) b.Detach();
        foreach (var k in Kids.ToArray()) k.Unbind();
    }

    /// <summary>The children of this element in the visual tree: child-valued properties plus whatever the subclass holds.</summary>
    protected internal virtual IEnumerable<Element> Kids => ChildValues;
    internal IEnumerable<Element> ChildValues => SetProps().Where(p => p.IsChild).Select(p => GetValue(p) as Element).Where(e => e != null);
    internal override IEnumerable<BindableObject> InheritKids => Kids;

    internal override void PhoneChanged() => StandIn.PhoneScreen.Changed();

    public object FindByName(string name)
    {
        for (var e = this; e != null; e = e.Parent)
            if (e.Names != null && e.Names.TryGetValue(name, out var v)) return v;
        return null;
    }

    internal virtual ResourceDictionary OwnResources => null;

    internal bool TryFindResource(string key, out object value)
    {
        for (var e = this; e != null; e = e.Parent)
            if (e.OwnResources != null && e.OwnResources.TryGetValue(key, out value)) return true;
        value = null;
        return Application.Current?.Resources.TryGetValue(key, out value) == true;
    }
}

public static class NameScopeExtensions
{
    public static T FindByName<T>(this Element element, string name) => (T)element.FindByName(name);
}

public class VisualElement : Element, IView
{
    ResourceDictionary resources;
    public ResourceDictionary Resources { get => resources ??= new(); set => resources = value; }
    internal override ResourceDictionary OwnResources => resources;

    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
    public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
    public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
    public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
    /// <summary>
    /// InputTransparent, MinimumHeightRequest, Scale and Opacity are plain properties here with no
    /// BindableProperty. In MAUI each of them is bindable, so in this stub no binding, style or
    /// setter can reach them.
    /// </summary>
    public bool InputTransparent { get; set; }
    public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement));
    public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
    public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(VisualElement));
    public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
    public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
    public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
    public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
    public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
    public double MinimumHeightRequest { get; set; } = -1;
    public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
    public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty); set => SetValue(MinimumWidthRequestProperty, value); }
    public static readonly BindableProperty MaximumWidthRequestProperty = BindableProperty.Create(nameof(MaximumWidthRequest), typeof(double), typeof(VisualElement), double.PositiveInfinity);
    public double MaximumWidthRequest { get => (double)GetValue(MaximumWidthRequestProperty); set => SetValue(MaximumWidthRequestProperty, value); }
    public double Scale { get; set; } = 1;
    public double Opacity { get; set; } = 1;

    public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement), propertyChanged: (b, o, n) => ((VisualElement)b).Restyle((Style)o, (Style)n));
    public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }

    Style implicitStyle;
    void Restyle(Style old, Style now) { (old ?? implicitStyle)?.Unapply(this); (now ?? implicitStyle)?.Apply(this); }

    internal override void Refresh()
    {
        if (!IsSet(StyleProperty))
        {
            var found = FindImplicitStyle();
            if (found != implicitStyle) { implicitStyle?.Unapply(this); implicitStyle = found; found?.Apply(this); }
        }
        base.Refresh();
    }

    Style FindImplicitStyle()
    {
        for (var t = GetType(); t != typeof(Element); t = t.BaseType)
            if (TryFindResource(t.FullName, out var s) && s is Style st && (t == GetType() || st.ApplyToDerivedTypes)) return st;
        return null;
    }
}

/// <summary>Animations end at once: the final value is set.</summary>
public static class ViewExtensions
{
    /// <summary>
    /// The length and easing arguments are ignored, and the task always gives true. In MAUI the
    /// value changes over length milliseconds, and a result of true means the animation was
    /// cancelled.
    /// </summary>
    public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null) { view.Scale = scale; return Task.FromResult(true); }
    public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null) { view.Opacity = opacity; return Task.FromResult(true); }
}

public class View : VisualElement
{
    public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View));
    public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
    public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
    public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
    public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
    public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
    public IList<IGestureRecognizer> GestureRecognizers { get; }
    public View() => GestureRecognizers = new ElementCollection<IGestureRecognizer>(this);
    protected internal override IEnumerable<Element> Kids => base.Kids.Concat(GestureRecognizers.OfType<Element>());
}

public interface IGestureRecognizer { }
public class GestureRecognizer : Element, IGestureRecognizer { }

public class TappedEventArgs : EventArgs
{
    public TappedEventArgs(object parameter) => Parameter = parameter;
    public object Parameter { get; }
}

public class TapGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer));
    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer));
    public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    /// <summary>
    /// Tap fires the event and the command on a single call, whatever this count is, unlike MAUI,
    /// which waits for this many taps.
    /// </summary>
    public int NumberOfTapsRequired { get; set; } = 1;
    public event EventHandler<TappedEventArgs> Tapped;
    internal void Tap(View view)
    {
        Tapped?.Invoke(view, new TappedEventArgs(CommandParameter));
        if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
    }
}

public class SwipedEventArgs : EventArgs
{
    public SwipedEventArgs(object parameter, SwipeDirection direction) { Parameter = parameter; Direction = direction; }
    public object Parameter { get; }
    public SwipeDirection Direction { get; }
}

public class SwipeGestureRecognizer : GestureRecognizer
{
    public SwipeDirection Direction { get; set; }
    public event EventHandler<SwipedEventArgs> Swiped;
    internal void Swipe(View view, SwipeDirection direction)
    {
        // The event's parameter is always null, and Direction is not checked against the direction
        // passed in. This stub's recognizer also has no Command or CommandParameter, unlike
        // MAUI's, which passes its CommandParameter in the event arguments.
        Swiped?.Invoke(view, new SwipedEventArgs(null, direction));
    }
}
