// Stands in for Microsoft.Maui.Controls' templates and item views: DataTemplate, DataTemplateSelector, ViewCell,
// ItemsView/CollectionView (selection, grouping, header/footer, empty view), CarouselView, items layouts and
// BindableLayout; each realises a view per item with the item as its BindingContext.
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui.Controls
{
    public class DataTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) => LoadTemplate = () => Activator.CreateInstance(type);
        public DataTemplate(Func<object> loadTemplate) => LoadTemplate = loadTemplate;
        public Func<object> LoadTemplate { get; set; }
        public object CreateContent() => LoadTemplate?.Invoke();

        /// <summary>The view for one item: the (selected) template's content, or a label with the item's text.</summary>
        internal static View Realize(DataTemplate template, object item, BindableObject container)
        {
            while (template is DataTemplateSelector s) template = s.SelectTemplate(item, container);
            var content = template?.CreateContent();
            if (content is ViewCell cell) content = cell.View;
            var view = content as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            return view;
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container) => OnSelectTemplate(item, container);
        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public class ViewCell : Element
    {
        public View View { get; set; }
    }

    /// <summary>Follows an items source's collection changes and calls back on the main thread.</summary>
    internal sealed class SourceHook
    {
        INotifyCollectionChanged watched;
        readonly Action changed;
        public SourceHook(Action changed) => this.changed = changed;
        public void Watch(object source)
        {
            if (watched != null) watched.CollectionChanged -= On;
            watched = source as INotifyCollectionChanged;
            if (watched != null) watched.CollectionChanged += On;
        }
        /// <summary>
        /// Any change, whatever its action, rebuilds every realised view. MAUI's item views and
        /// BindableLayout apply each add, remove or move to the affected items only.
        /// </summary>
        void On(object s, NotifyCollectionChangedEventArgs e) { if (MainThread.IsMainThread) changed(); else MainThread.BeginInvokeOnMainThread(changed); }
    }

    public class ItemsViewScrolledEventArgs : EventArgs
    {
        public int FirstVisibleItemIndex { get; init; }
        public int CenterItemIndex { get; init; }
        public int LastVisibleItemIndex { get; init; }
    }

    public class ItemsView : View
    {
        static void Rebuild(BindableObject b, object o, object n) => ((ItemsView)b).Rebuild();
        public static readonly BindableProperty ItemsSourceProperty = P<ItemsView>(nameof(ItemsSource), typeof(IEnumerable), null, BindingMode.OneWay, Rebuild);
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public static readonly BindableProperty ItemTemplateProperty = P<ItemsView>(nameof(ItemTemplate), typeof(DataTemplate), null, BindingMode.OneWay, Rebuild);
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public static readonly BindableProperty EmptyViewProperty = P<ItemsView>(nameof(EmptyView), typeof(object), null, BindingMode.OneWay, Rebuild);
        public object EmptyView { get => GetValue(EmptyViewProperty); set => SetValue(EmptyViewProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public event EventHandler<ItemsViewScrolledEventArgs> Scrolled;
        internal void SendScrolled(ItemsViewScrolledEventArgs e) => Scrolled?.Invoke(this, e);

        /// <summary>The realised views: one per item (group headers and items when grouped), or the empty view.</summary>
        internal readonly List<View> Realized = new();
        readonly SourceHook hook;
        public ItemsView() => hook = new SourceHook(Rebuild);
        protected internal override IEnumerable<Element> Kids => base.Kids.Concat(Realized);
        internal IEnumerable<object> Items => ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();

        internal void Rebuild()
        {
            hook.Watch(ItemsSource);
            foreach (var v in Realized) { if (v.Parent == this) v.Parent = null; v.Unbind(); }
            Realized.Clear();
            Realized.AddRange(Build());
            foreach (var v in Realized) v.Parent = this;
            PhoneChanged();
        }

        internal override void Unbind() { hook.Watch(null); base.Unbind(); }

        /// <summary>
        /// Every item gets a realised view at once. MAUI's platform-backed item views virtualise,
        /// so they do not do this for items that are off screen.
        /// </summary>
        internal virtual IEnumerable<View> Build()
        {
            var items = Items.ToList();
            if (items.Count == 0 && EmptyView != null) return new[] { EmptyView as View ?? new Label { Text = EmptyView.ToString() } };
            return items.Select(i => DataTemplate.Realize(ItemTemplate, i, this));
        }
    }

    public class StructuredItemsView : ItemsView
    {
        public static readonly BindableProperty FooterTemplateProperty = P<StructuredItemsView>(nameof(FooterTemplate), typeof(DataTemplate), null, BindingMode.OneWay, (b, o, n) => ((ItemsView)b).Rebuild());
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Child(nameof(ItemsLayout), typeof(IItemsLayout), typeof(StructuredItemsView));
        public IItemsLayout ItemsLayout { get => (IItemsLayout)GetValue(ItemsLayoutProperty); set => SetValue(ItemsLayoutProperty, value); }
        public ItemSizingStrategy ItemSizingStrategy { get; set; }

        /// <summary>The items, then the footer template's view (in the view's own binding context).</summary>
        internal override IEnumerable<View> Build() => FooterTemplate?.CreateContent() is View f ? base.Build().Append(f) : base.Build();
    }

    /// <summary>
    /// Only the current selection is carried here. MAUI's SelectionChangedEventArgs also gives
    /// PreviousSelection.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IReadOnlyList<object> currentSelection) => CurrentSelection = currentSelection;
        public IReadOnlyList<object> CurrentSelection { get; }
    }

    public class SelectableItemsView : StructuredItemsView
    {
        public static readonly BindableProperty SelectionModeProperty = P<SelectableItemsView>(nameof(SelectionMode), typeof(SelectionMode));
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public static readonly BindableProperty SelectedItemProperty = P<SelectableItemsView>(nameof(SelectedItem), typeof(object), null, BindingMode.TwoWay, (b, o, n) => ((SelectableItemsView)b).Selected(n));
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        void Selected(object n) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(n == null ? Array.Empty<object>() : new[] { n }));
    }

    public class GroupableItemsView : SelectableItemsView
    {
        public static readonly BindableProperty IsGroupedProperty = P<GroupableItemsView>(nameof(IsGrouped), typeof(bool), false, BindingMode.OneWay, (b, o, n) => ((ItemsView)b).Rebuild());
        public bool IsGrouped { get => (bool)GetValue(IsGroupedProperty); set => SetValue(IsGroupedProperty, value); }
        public static readonly BindableProperty GroupHeaderTemplateProperty = P<GroupableItemsView>(nameof(GroupHeaderTemplate), typeof(DataTemplate), null, BindingMode.OneWay, (b, o, n) => ((ItemsView)b).Rebuild());
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }

        internal override IEnumerable<View> Build()
        {
            if (!IsGrouped) return base.Build();
            var list = new List<View>();
            foreach (var g in Items)
            {
                if (GroupHeaderTemplate != null) list.Add(DataTemplate.Realize(GroupHeaderTemplate, g, this));
                if (g is IEnumerable items) list.AddRange(items.Cast<object>().Select(i => DataTemplate.Realize(ItemTemplate, i, this)));
            }
            return list;
        }
    }

    public class CollectionView : GroupableItemsView { }

    /// <summary>Shows one item at a time: the one at Position.</summary>
    public class CarouselView : ItemsView
    {
        public static readonly BindableProperty PositionProperty = P<CarouselView>(nameof(Position), typeof(int), 0, BindingMode.TwoWay, (b, o, n) => ((CarouselView)b).Moved((int)n));
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public static readonly BindableProperty IndicatorViewProperty = P<CarouselView>(nameof(IndicatorView), typeof(IndicatorView));
        public IndicatorView IndicatorView { get => (IndicatorView)GetValue(IndicatorViewProperty); set => SetValue(IndicatorViewProperty, value); }
        public Thickness PeekAreaInsets { get; set; }
        /// <summary>
        /// Loop defaults to false here and is only stored. MAUI's CarouselView defaults Loop to
        /// true and then scrolls on from the last item to the first.
        /// </summary>
        public bool Loop { get; set; }
        public LinearItemsLayout ItemsLayout { get; set; }

        void Moved(int n)
        {
            if (IndicatorView != null) { IndicatorView.Position = n; IndicatorView.Count = Items.Count(); }
            SendScrolled(new ItemsViewScrolledEventArgs { FirstVisibleItemIndex = n, CenterItemIndex = n, LastVisibleItemIndex = n });
            PhoneChanged();
        }

        internal override IEnumerable<View> Build()
        {
            var items = Items.ToList();
            if (Position >= items.Count) Position = Math.Max(0, items.Count - 1);
            else Moved(Position);
            return base.Build();
        }
    }

    public interface IItemsLayout
    {
        static IItemsLayout Parse(string s) => s.Replace(" ", "") switch
        {
            "VerticalList" => LinearItemsLayout.Vertical,
            "HorizontalList" => LinearItemsLayout.Horizontal,
            var g => new GridItemsLayout(int.Parse(g.Split(',').Last()), g.StartsWith("Horizontal") ? ItemsLayoutOrientation.Horizontal : ItemsLayoutOrientation.Vertical)
        };
    }
    public abstract class ItemsLayout : Element, IItemsLayout
    {
        public ItemsLayoutOrientation Orientation { get; set; }
    }
    public class LinearItemsLayout : ItemsLayout
    {
        public LinearItemsLayout() { }
        public LinearItemsLayout(ItemsLayoutOrientation orientation) => Orientation = orientation;
        public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
        public double ItemSpacing { get; set; }
    }
    public class GridItemsLayout : ItemsLayout
    {
        public GridItemsLayout() { }
        public GridItemsLayout(int span, ItemsLayoutOrientation orientation) { Span = span; Orientation = orientation; }
        public static readonly BindableProperty SpanProperty = P<GridItemsLayout>(nameof(Span), typeof(int), 1);
        public int Span { get => (int)GetValue(SpanProperty); set => SetValue(SpanProperty, value); }
        public double HorizontalItemSpacing { get; set; }
        public double VerticalItemSpacing { get; set; }
    }

    /// <summary>Fills a layout's Children from an items source, one realised template per item.</summary>
    public static class BindableLayout
    {
        static void Changed(BindableObject b, object o, object n) => Fill((Layout)b);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource", typeof(IEnumerable), typeof(BindableLayout), propertyChanged: Changed);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached("ItemTemplate", typeof(DataTemplate), typeof(BindableLayout), propertyChanged: Changed);
        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.CreateAttached("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(BindableLayout), propertyChanged: Changed);
        public static IEnumerable GetItemsSource(BindableObject b) => (IEnumerable)b.GetValue(ItemsSourceProperty);
        public static void SetItemsSource(BindableObject b, IEnumerable value) => b.SetValue(ItemsSourceProperty, value);
        public static DataTemplate GetItemTemplate(BindableObject b) => (DataTemplate)b.GetValue(ItemTemplateProperty);
        public static void SetItemTemplate(BindableObject b, DataTemplate value) => b.SetValue(ItemTemplateProperty, value);
        public static DataTemplateSelector GetItemTemplateSelector(BindableObject b) => (DataTemplateSelector)b.GetValue(ItemTemplateSelectorProperty);
        public static void SetItemTemplateSelector(BindableObject b, DataTemplateSelector value) => b.SetValue(ItemTemplateSelectorProperty, value);

        static readonly ConditionalWeakTable<Layout, SourceHook> hooks = new();
        static void Fill(Layout layout)
        {
            var source = GetItemsSource(layout);
            hooks.GetValue(layout, l => new SourceHook(() => Fill(l))).Watch(source);
            foreach (var old in layout.Children.OfType<Element>()) old.Unbind();
            layout.Children.Clear();
            // A null source leaves the layout empty. MAUI's BindableLayout can show an EmptyView
            // or EmptyViewTemplate instead, and this stub has no property for either.
            if (source == null) return;
            // Here the selector wins over ItemTemplate, whereas MAUI's BindableLayout uses
            // ItemTemplate when both are set.
            var template = (DataTemplate)GetItemTemplateSelector(layout) ?? GetItemTemplate(layout);
            foreach (var item in source.Cast<object>().ToList()) layout.Children.Add(DataTemplate.Realize(template, item, layout));
        }
    }
}
