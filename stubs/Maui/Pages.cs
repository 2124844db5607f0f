// Stands in for Microsoft.Maui.Controls' pages, Shell navigation and Application: Page (alerts, appearing, toolbar
// items), ContentPage, ToolbarItem, Shell (routes, //route?query, relative and "..", QueryProperty, IQueryAttributable,
// OnNavigating/OnNavigated, TitleView), Routing, Application (resources, themes, MainPage) and Window.
using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = P<Page>(nameof(Title), typeof(string));
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public IList<ToolbarItem> ToolbarItems { get; }
        public Page() => ToolbarItems = new ElementCollection<ToolbarItem>(this);
        protected internal override IEnumerable<Element> Kids => base.Kids.Concat(ToolbarItems);
        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed() => false;
        public bool SendBackButtonPressed() => OnBackButtonPressed();
        internal void SendAppearing() => OnAppearing();
        internal void SendDisappearing() => OnDisappearing();

        public Task DisplayAlert(string title, string message, string cancel) => PhoneScreen.Ask(title, message, cancel);
        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => await PhoneScreen.Ask(title, message, accept, cancel) == accept;
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Child(nameof(Content), typeof(View), typeof(ContentPage));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }
        public ToolbarItemOrder Order { get; set; }
        public event EventHandler Clicked;
        internal void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public interface IQueryAttributable { void ApplyQueryAttributes(IDictionary<string, object> query); }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class QueryPropertyAttribute : Attribute
    {
        public QueryPropertyAttribute(string name, string queryId) { Name = name; QueryId = queryId; }
        public string Name { get; }
        public string QueryId { get; }
    }

    public static class Routing
    {
        internal static readonly Dictionary<string, Type> Routes = new();
        public static void RegisterRoute(string route, Type type) => Routes[route] = type;
        public static void UnRegisterRoute(string route) => Routes.Remove(route);
    }

    public class ShellNavigationState
    {
        public ShellNavigationState(string location) => Location = new Uri(location ?? "", UriKind.RelativeOrAbsolute);
        public Uri Location { get; }
        public static implicit operator ShellNavigationState(string value) => new(value);
        public override string ToString() => Location.OriginalString;
    }

    public enum ShellNavigationSource { Unknown, Push, Pop, PopToRoot, Insert, Remove, ShellItemChanged, ShellSectionChanged, ShellContentChanged }

    public class ShellNavigatedEventArgs : EventArgs
    {
        public ShellNavigatedEventArgs(ShellNavigationState previous, ShellNavigationState current, ShellNavigationSource source) { Previous = previous; Current = current; Source = source; }
        public ShellNavigationState Previous { get; }
        public ShellNavigationState Current { get; }
        public ShellNavigationSource Source { get; }
    }

    public class ShellNavigatingEventArgs : EventArgs
    {
        public ShellNavigatingEventArgs(ShellNavigationState current, ShellNavigationState target, ShellNavigationSource source, bool canCancel) { Current = current; Target = target; Source = source; CanCancel = canCancel; }
        public ShellNavigationState Current { get; }
        public ShellNavigationState Target { get; }
        public ShellNavigationSource Source { get; }
        public bool CanCancel { get; }
        public bool Cancelled { get; private set; }
        public bool Cancel() { if (CanCancel) Cancelled = true; return Cancelled; }
    }

    [ContentProperty(nameof(Content))]
    public class ShellContent : Element
    {
        public string Title { get; set; }
        public string Route { get; set; }
        public DataTemplate ContentTemplate { get; set; }
        public object Content { get; set; }
        internal Page GetPage() => (Page)(Content is Page p ? p : Content = ContentTemplate?.CreateContent() ?? Activator.CreateInstance((Type)Content));
    }

    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public static Shell Current => Application.Current?.MainPage as Shell;
        public IList<ShellContent> Items { get; }
        readonly List<Page> stack = new();
        public Shell() => Items = new ElementCollection<ShellContent>(this);
        protected internal override IEnumerable<Element> Kids => base.Kids.Concat(Items).Concat(stack);

        public Page CurrentPage => stack.LastOrDefault();
        public ShellNavigationState CurrentState { get; private set; } = new("");
        /// <summary>
        /// Only these two overrides are called around a navigation. MAUI's Shell also raises
        /// Navigating and Navigated events, but there is no such event to subscribe to here.
        /// </summary>
        protected virtual void OnNavigated(ShellNavigatedEventArgs args) { }
        protected virtual void OnNavigating(ShellNavigatingEventArgs args) { }

        public static readonly BindableProperty TitleViewProperty = BindableProperty.Child("TitleView", typeof(View), typeof(Shell));
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.CreateAttached("NavBarIsVisible", typeof(bool), typeof(Shell), true);
        public static readonly BindableProperty FlyoutBehaviorProperty = BindableProperty.CreateAttached("FlyoutBehavior", typeof(FlyoutBehavior), typeof(Shell), FlyoutBehavior.Flyout);
        public static View GetTitleView(BindableObject obj) => (View)obj.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject obj, View value) => obj.SetValue(TitleViewProperty, value);
        public static void SetNavBarIsVisible(BindableObject obj, bool value) => obj.SetValue(NavBarIsVisibleProperty, value);
        public static void SetFlyoutBehavior(BindableObject obj, FlyoutBehavior value) => obj.SetValue(FlyoutBehaviorProperty, value);

        /// <summary>
        /// Every GoToAsync overload leads to the four-argument one, which finishes synchronously
        /// and returns a completed task. The animate flag is never read, whereas MAUI's Shell
        /// animates the page transition when it is true.
        /// </summary>
        public Task GoToAsync(ShellNavigationState state) => GoToAsync(state, true, null);
        public Task GoToAsync(ShellNavigationState state, bool animate) => GoToAsync(state, animate, null);
        public Task GoToAsync(ShellNavigationState state, IDictionary<string, object> parameters) => GoToAsync(state, true, parameters);

        /// <summary>"//route/sub?x=y" starts over at a ShellContent route, "route" pushes a registered route, ".." pops.</summary>
        public Task GoToAsync(ShellNavigationState state, bool animate, IDictionary<string, object> parameters)
        {
            var text = state.Location.OriginalString;
            var path = text.Split('?')[0];
            var query = new Dictionary<string, object>();
            if (text.Contains('?'))
                foreach (var pair in text[(text.IndexOf('?') + 1)..].Split('&', StringSplitOptions.RemoveEmptyEntries))
                    query[Uri.UnescapeDataString(pair.Split('=')[0])] = Uri.UnescapeDataString(pair.Contains('=') ? pair[(pair.IndexOf('=') + 1)..] : "");
            foreach (var kv in parameters ?? new Dictionary<string, object>()) query[kv.Key] = kv.Value;

            var next = new List<Page>(stack);
            var source = ShellNavigationSource.Push;
            var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var route = CurrentState.Location.OriginalString.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
            if (path.StartsWith("//")) { next.Clear(); route.Clear(); source = ShellNavigationSource.ShellContentChanged; }
            foreach (var seg in segments)
            {
                if (seg == "..") { if (next.Count > 1) { next.RemoveAt(next.Count - 1); route.RemoveAt(route.Count - 1); } source = ShellNavigationSource.Pop; continue; }
                if (seg == ".") continue;
                var content = Items.FirstOrDefault(c => c.Route == seg);
                if (content != null && (next.Count == 0 || !Routing.Routes.ContainsKey(seg))) { next.Clear(); route.Clear(); next.Add(content.GetPage()); source = ShellNavigationSource.ShellContentChanged; }
                else if (Routing.Routes.TryGetValue(seg, out var type)) next.Add((Page)Activator.CreateInstance(type));
                else throw new ArgumentException($"unable to figure out route for: {text}", nameof(state));
                route.Add(seg);
            }
            var target = new ShellNavigationState("//" + string.Join("/", route));
            var navigating = new ShellNavigatingEventArgs(CurrentState, target, source, true);
            OnNavigating(navigating);
            // A cancelled navigation returns at once. MAUI's ShellNavigatingEventArgs also offers
            // GetDeferral to hold a navigation open, and this stub has no such method.
            if (navigating.Cancelled) return Task.CompletedTask;
            ShowStack(next, target, source, query);
            return Task.CompletedTask;
        }

        void ShowStack(List<Page> next, ShellNavigationState target, ShellNavigationSource source, Dictionary<string, object> query)
        {
            var old = CurrentPage;
            foreach (var p in stack.Except(next)) if (p.Parent == this) p.Parent = null;
            stack.Clear(); stack.AddRange(next);
            foreach (var p in stack) p.Parent = this;
            var page = CurrentPage;
            if (page != null && query?.Count > 0) ApplyQuery(page, query);
            if (old != page) { old?.SendDisappearing(); page?.SendAppearing(); }
            var previous = CurrentState;
            CurrentState = target;
            var args = new ShellNavigatedEventArgs(previous, target, source);
            OnNavigated(args);
            PhoneChanged();
        }

        internal static void ApplyQuery(Page page, IDictionary<string, object> query)
        {
            foreach (var target in new object[] { page, page.BindingContext }.Where(t => t != null).Distinct())
            {
                foreach (var qp in target.GetType().GetCustomAttributes<QueryPropertyAttribute>(true))
                    if (query.TryGetValue(qp.QueryId, out var v))
                    {
                        var prop = target.GetType().GetProperty(qp.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        prop?.SetValue(target, Conv.To(v, prop.PropertyType));
                    }
                if (target is IQueryAttributable qa) qa.ApplyQueryAttributes(query);
            }
        }

        internal int Depth => stack.Count;

        internal void Start()
        {
            if (CurrentPage == null && Items.Count > 0) GoToAsync("//" + (Items[0].Route ?? "")).Wait();
        }
    }

    public interface IActivationState { }

    /// <summary>
    /// Window here only holds a page. MAUI's Window also carries a title and raises lifecycle
    /// events such as Created and Destroyed.
    /// </summary>
    public class Window : Element
    {
        public Window() { }
        public Window(Page page) => Page = page;
        public Page Page { get; set; }
    }

    public class Application : Element
    {
        public static Application Current { get; set; }
        public Application() => Current = this;
        ResourceDictionary resources;
        public ResourceDictionary Resources { get => resources ??= new(); set => resources = value; }
        internal override ResourceDictionary OwnResources => resources;
        protected internal override IEnumerable<Element> Kids => MainPage == null ? base.Kids : base.Kids.Append(MainPage);

        Page mainPage;
        public Page MainPage
        {
            get => mainPage;
            set
            {
                mainPage = value;
                if (value != null) value.Parent = this;
                if (value is Shell s && windows.Count > 0) s.Start();
                PhoneChanged();
            }
        }

        readonly List<Window> windows = new();
        public IReadOnlyList<Window> Windows => windows;

        AppTheme userTheme;
        public AppTheme UserAppTheme
        {
            get => userTheme;
            set { userTheme = value; ThemeChanged?.Invoke(); }
        }
        /// <summary>
        /// With no user theme set, the theme comes from an environment variable and falls back to
        /// Light. MAUI instead follows the device's system theme setting.
        /// </summary>
        public AppTheme RequestedTheme => userTheme != AppTheme.Unspecified ? userTheme : Environment.GetEnvironmentVariable("TELBEVEX_THEME") == "Dark" ? AppTheme.Dark : AppTheme.Light;
        internal static event Action ThemeChanged;
        internal static AppTheme Theme => Current?.RequestedTheme ?? AppTheme.Light;

        protected virtual void OnStart() { }
        protected virtual Window CreateWindow(IActivationState activationState) => new(MainPage);

        /// <summary>What the host does when the app's activity is created: the window, OnStart, the Shell's first route.</summary>
        internal Window Start()
        {
            if (windows.Count > 0) return windows[0];
            var w = CreateWindow(null);
            if (w.Page != null && mainPage == null) mainPage = w.Page;
            windows.Add(w);
            (w.Page as Shell)?.Start();
            OnStart();
            PhoneChanged();
            return w;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public enum AppTheme { Unspecified, Light, Dark }
}
