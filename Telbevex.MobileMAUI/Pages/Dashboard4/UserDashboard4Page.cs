using Telbevex.MobileMAUI.Views;
using Telbevex.MobileMAUI.Views.Adhocs;
using Telbevex.MobileMAUI.Views.PivotTop;
using Telbevex.MobileMAUI.Views.Search;
using Telbevex.MobileMAUI.Views.TravelMode;

namespace Telbevex.MobileMAUI.Pages.Dashboard4;

/// <summary>
/// The team's dashboard (route "dashboard") over UserDashboard4_VM: the project, team and user, the tab strip, then the selected tab's view.
/// </summary>
public class UserDashboard4Page : BaseContentPage
{
    /// <summary>The view that shows each tab's view model; a view model not named here shows nothing.</summary>
    public static readonly Dictionary<Type, Func<View>> TabViews = new()
    {
        [typeof(SearchView_VM)] = () => new SearchView(),
        [typeof(AdhocsView_VM)] = () => new AdhocsView(),
        [typeof(PivotTop_VM)] = () => new PivotTopView(),
        [typeof(TravelMode_VM)] = () => new TravelModeView(),
    };

    public UserDashboard4Page()
    {
        var vm = new UserDashboard4_VM(false);
        BindingContext = vm;
        var stack = new VerticalStackLayout { Padding = new Thickness(5) };
        foreach (var path in new[] { "ClientAssetProjectText", "TeamText", "UserText" })
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            stack.Children.Add(label);
        }
        // The content of PageTabsView must be a CollectionView, or this cast throws.
        var tabs = new PageTabsView();
        ((CollectionView)tabs.Content).SelectionChanged += async (s, e) =>
        {
            // Skips a tab that is already selected, including one selected in code just before
            // SelectedItem changed, so one selection starts only one load.
            if (e.CurrentSelection.FirstOrDefault() is not BaseTabItem_VM tab || tab.IsSelected) return;
            try { await vm.SelectAndLoadTab(tab, false); }
            catch (Exception ex) { await vm.UnhandledPageExceptionEncountered_X(ex); }
        };
        stack.Children.Add(tabs);
        var tabView = new ContentView();
        vm.PropertyChanged += (s, e) =>
        {
            if (e.PropertyName != nameof(UserDashboard4_VM.SelectedView)) return;
            // A view model type missing from TabViews leaves the tab area empty instead of
            // failing.
            var view = vm.SelectedView != null && TabViews.TryGetValue(vm.SelectedView.GetType(), out var create) ? create() : null;
            if (view != null) view.BindingContext = vm.SelectedView;
            tabView.Content = view;
            vm.SelectedItem = vm.TabPages.FirstOrDefault(x => x.IsSelected); // the strip follows a tab selected in code (refresh, links)
        };
        stack.Children.Add(tabView);
        // Later children draw on top, so the loading and error views cover the content when they
        // are shown.
        var grid = new Grid();
        grid.Children.Add(stack);
        grid.Children.Add(new PageLoadingView());
        grid.Children.Add(new PageErrorView());
        Content = grid;
    }
}
