using System.Collections.ObjectModel;
using Telbevex.MobileMAUI.Views;

namespace Telbevex.MobileMAUI.Pages;

/// <summary>
/// Base of a page made of tabs: the tab items, the selected one, and the loading of a tab when selected.
/// </summary>
public class BaseTabbedPage_VM : BasePage_VM
{
    private BaseTabItem_VM _SelectedItem;
    private int _TabPageCount;

    public ObservableCollection<BaseTabItem_VM> TabPages { get; private set; } = new ObservableCollection<BaseTabItem_VM>();

    public BaseTabItem_VM SelectedItem { set { _SelectedItem = value; RaisePropertyChanged("SelectedItem"); } get { return _SelectedItem; } }

    public int TabPageCount { set { _TabPageCount = value; RaisePropertyChanged("TabPageCount"); } get { return _TabPageCount; } }

    public BaseTabbedPage_VM(bool debugConstantEnabled) : base(debugConstantEnabled)
    {
    }

    public override void ResetOnMainThread()
    {
        base.ResetOnMainThread();
        TabPages.Clear();
        SelectedItem = null;
        TabPageCount = 0;
    }

    /// <summary>Reads the page's query, loads what it names and adds the tabs.</summary>
    protected virtual async Task ApplyQueryAttributes_Load_AddTabs()
    {
    }

    public async Task SetSelectedTabItem_Async(BaseTabItem_VM tab)
    {
        // A null tab, as when no tabs were added, is ignored.
        if (tab == null)
            return;
        // The load starts before SelectedItem is set, so the tab is already marked selected when
        // the tab strip raises SelectionChanged. The strip's handler skips selected tabs, so the
        // load does not run twice.
        var load = SelectAndLoadTab(tab, false); // marks the tab selected before the tab strip hears of it
        SelectedItem = tab;
        await load;
    }

    public void DeselectAllTabs()
    {
        foreach (var tab in TabPages)
            tab.IsSelected = false;
    }

    public void UpdateTitleView()
    {
        MainThread.BeginInvokeOnMainThread(() => (Shell.Current as AppShell)?.UpdateTitleView());
    }

    /// <summary>
    /// The base only moves the selection. Subclasses also load the tab's view.
    /// </summary>
    public virtual async Task SelectAndLoadTab(BaseTabItem_VM tab, bool forceReloadIfItsAlreadyLoaded)
    {
        DeselectAllTabs();
        tab.IsSelected = true;
    }
}
