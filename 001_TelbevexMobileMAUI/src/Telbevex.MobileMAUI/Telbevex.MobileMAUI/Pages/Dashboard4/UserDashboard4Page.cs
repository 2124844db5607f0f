using Telbevex.MobileMAUI.Views;

namespace Telbevex.MobileMAUI.Pages.Dashboard4;

/// <summary>
/// The team's dashboard (route "dashboard") over UserDashboard4_VM: the project, team and user, then the dashboard's tabs.
/// </summary>
public class UserDashboard4Page : BaseContentPage
{
    public UserDashboard4Page()
    {
        BindingContext = new UserDashboard4_VM(false);
        var stack = new VerticalStackLayout { Padding = new Thickness(5) };
        foreach (var path in new[] { "ClientAssetProjectText", "TeamText", "UserText" })
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            stack.Children.Add(label);
        }
        var tabs = new CollectionView { SelectionMode = SelectionMode.Single, ItemTemplate = new DataTemplate(() => { var l = new Label(); l.SetBinding(Label.TextProperty, "Text"); return l; }) };
        tabs.SetBinding(ItemsView.ItemsSourceProperty, "TabPages");
        tabs.SelectionChanged += async (s, e) => { if (e.CurrentSelection.FirstOrDefault() is BaseTabItem_VM tab) await ((UserDashboard4_VM)BindingContext).SelectAndLoadTab(tab, false); };
        stack.Children.Add(tabs);
        var grid = new Grid();
        grid.Children.Add(stack);
        grid.Children.Add(new PageLoadingView());
        grid.Children.Add(new PageErrorView());
        Content = grid;
    }
}
