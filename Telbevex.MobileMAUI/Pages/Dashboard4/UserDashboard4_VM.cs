/*
 * Runs the main dashboard page, a tabbed page with four views: browse, search, raise and travel
 * mode. When Shell delivers query attributes after a navigation, it fills the header texts from
 * the selected team record on App, adds the tabs and selects the first one. Selecting a tab hides
 * all four child view models, shows the one for the tab's Contexts value and loads it on its first
 * visit, or on every visit when a reload is forced. ResetOnMainThread clears the header texts, the
 * loaded flag and the child views; Navigate.Go calls it on the page being left, so the next visit
 * builds the dashboard again. The menu's refresh entry does the same reset and rebuild in place.
 */
using System.Threading.Tasks;
using System.Diagnostics;
using System.Web;
using System.Linq;

using Telbevex.MobileMAUI.Views;
using Telbevex.MobileMAUI.Popups;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.TrafficRouter.MobileTelbevex;
using Telbevex.TrafficRouter.Base;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Views.Adhocs;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Rel;
using Telbevex.Base;
using System;
using static Telbevex.Base.TelbevexConstants;
using Telbevex.MobileMAUI.Views.PivotTop;
using Telbevex.MobileMAUI.Views.Search;
using Telbevex.MobileMAUI.Views.TravelMode;
using Microsoft.Maui.ApplicationModel;

namespace Telbevex.MobileMAUI.Pages.Dashboard4
{
    public class UserDashboard4_VM : BaseTabbedPage_VM, IQueryAttributable

    {
        /// <summary>
        /// Stops ApplyQueryAttributes from adding the tabs a second time while the page is still
        /// loaded; ResetOnMainThread sets it back to false.
        /// </summary>
        private bool IsDashboardLoaded { get; set; }
        public bool isStale { get; set; }

        /// <summary>
        /// Numbering starts at 1. This file adds tabs only for PivotBrowsing, SearchForAssetItem,
        /// RaiseAdhocs and TravelMode.
        /// </summary>
        public enum Contexts
        {
            OverdueAndReturned = 1,
            Assigned,
            RaiseAdhocs,   
            SiteInfo,
            WorkHistory,
            QueuedForUpload,
            SearchForAssetItem,
            PivotBrowsing,
            TravelMode,
        }

        public string ClientAssetProjectText
        {
            get
            {
                return _ClientAssetProjectText;
            }
            set
            {
                _ClientAssetProjectText = value;
                RaisePropertyChanged(nameof(ClientAssetProjectText));
            }
        }

        public string TeamRoleText
        {
            get
            {
                return _TeamRoleText;
            }
            set
            {
                _TeamRoleText = value;
                RaisePropertyChanged(nameof(TeamRoleText));
            }
        }

        public string TeamText
        {
            get
            {
                return _TeamText;
            }
            set
            {
                _TeamText = value;
                RaisePropertyChanged(nameof(TeamText));
            }
        }

        public string UserText
        {
            get
            {
                return _UserText;
            }
            set
            {
                _UserText = value;
                RaisePropertyChanged(nameof(UserText));
            }
        }

        private string _ClientAssetProjectText;
        private string _TeamRoleText;
        private string _TeamText;
        private string _UserText;

        /// <summary>
        /// These strings are both the menu item labels and the keys that MenuItemClicked matches
        /// on, so changing one changes both.
        /// </summary>
        public const string FUNC_DashboardSettings = "Dashboard settings";
        public const string FUNC_SwitchProjectTeam = "Switch project/team";
        public const string FUNC_Uploads = "Upload history";

        /// <summary>
        /// Query keys sent by Navigate.Dashboard, which uses the same literal text.
        /// </summary>
        public const string KEY_FromProjSelectionWindow = "fromProjSelectionWindow";
        public const string KEY_IncludeAdhocs = "includeAdhocs";
        public const string KEY_IgnoreReload = "ignoreReload";

        public AdhocsView_VM vm_Adhocs { get; set; }
        public PivotTop_VM vm_Pivot { get; set; }
        public SearchView_VM vm_Search { get; set; }
        public TravelMode_VM vm_TravelMode { get; set; }

        private BaseView_VM _SelectedView;
        /// <summary>The selected tab's view model, which the page shows in its view.</summary>
        public BaseView_VM SelectedView { get { return _SelectedView; } set { _SelectedView = value; RaisePropertyChanged(nameof(SelectedView)); } }

        /// <summary>
        /// Saves the selected tab before the reset, then rebuilds the tabs. The new tab objects are
        /// matched to the saved one by Text, and that tab is reopened with a forced reload.
        /// </summary>
        public async Task Menu_Refresh()
        {
            var sel = (BaseTabItem_VM)SelectedItem;

            if (MainThread.IsMainThread) { ResetOnMainThread(); } else { MainThread.BeginInvokeOnMainThread(ResetOnMainThread); }

            await ApplyQueryAttributes_Load_AddTabs();

            IsDashboardLoaded = true;
            Update_Busy_Status(false);

            if (sel != null)
            {
                var tab = TabPages.FirstOrDefault(x => x.Text == sel.Text);
                if (tab != null)
                    await SelectAndLoadTab(tab, true);
            }
        }

        /// <summary>
        /// Menu labels not handled here, such as dark mode, sign out and app info, go to the base
        /// class.
        /// </summary>
        protected override async Task MenuItemClicked(BasePopupPage_VM popupPage_VM)
        {
            switch (popupPage_VM.pageMenuItem.Text)
            {
                case FUNC_DashboardSettings:
                    await AppWorkflows.OpenPopup.DashboardSettings(this);
                    break;
                case FUNC_Refresh:

                    await Menu_Refresh();
                    break;
                case FUNC_SwitchProjectTeam:
                    await AppWorkflows.Navigate.TeamSelection();
                    break;
                case FUNC_Uploads:
                    await OpenPopup.Uploads(this);
                    break;
                default:
                    await base.MenuItemClicked(popupPage_VM);
                    break;
            }
        }

        protected override void LoadMenu()
        {
            var pageItem = new BaseTabItemList_VM("Menu");

            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_SwitchProjectTeam, false) { GlyphIcon = "\uEB63" });
            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_Uploads, false) { GlyphIcon = "\uE159" });
            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_Refresh, true));

            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_DashboardSettings, false) { GlyphIcon = "\uE593" });

            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_ToggleDarkMode, true));
            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_ReleaseNotes, true));
            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_AppInfo, true));
            pageItem.PageMenuItems.Add(new BaseTabItem_VM(FUNC_SignOut, true));

            PageMenuItems.Add(pageItem);
        }

        public UserDashboard4_VM(bool debugConstantEnabled) : base(debugConstantEnabled)
        {
            Title = "Dashboard";
            HasMenu = true;

            vm_Adhocs = new AdhocsView_VM(this);
            vm_Pivot = new PivotTop_VM(this);
            vm_Search = new SearchView_VM(this);
            vm_TravelMode = new TravelMode_VM(this);
        }

        /// <summary>
        /// Unlike the other constructor, this one sets neither Title nor HasMenu.
        /// </summary>
        public UserDashboard4_VM() : base(false)
        {
            vm_Adhocs = new AdhocsView_VM(this);
            vm_Pivot = new PivotTop_VM(this);
            vm_Search = new SearchView_VM(this);
            vm_TravelMode = new TravelMode_VM(this);
        }

        /// <summary>
        /// Runs after each Shell navigation to this page. It does nothing for a null or empty
        /// query, or when the dashboard is already loaded, so coming back to a loaded page keeps
        /// its tabs.
        /// </summary>
        public async void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            if (query == null)
                return;

            if (query.Count() == 0)
                return;

            if (IsDashboardLoaded == true)
                return;

            if (query.ContainsKey(KEY_FromProjSelectionWindow) == true)
            {
                var fromProjSelectionWindow = HttpUtility.UrlDecode(query[KEY_FromProjSelectionWindow].ToString()) == "1";
            }

            if (query.ContainsKey(KEY_IncludeAdhocs) == true)
            {
                var includeAdhocs = HttpUtility.UrlDecode(query[KEY_IncludeAdhocs].ToString()) == "1";
            }

            if (query.ContainsKey(KEY_IgnoreReload) == true)
            {
                var fromProjSelectionWindow = HttpUtility.UrlDecode(query[KEY_IgnoreReload].ToString()) == "1";
            }

            await ApplyQueryAttributes_Load_AddTabs();

            IsDashboardLoaded = true;
            Update_Busy_Status(false);
        }

        /// <summary>
        /// True only when the user's derived role is Tester; it is worked out again on each load.
        /// </summary>
        public bool _limit_to_user = true;
        /// <summary>
        /// Reads the selected team record from App, so OpenDashboard.FromTeamSelection must have
        /// set it. Tab order is Browse, Search (online only), Raise, Travel Mode, so the first tab
        /// selected is always Browse.
        /// </summary>
        protected override async Task ApplyQueryAttributes_Load_AddTabs()
        {
            var app = (App)App.Current!;

            ClientAssetProjectText = app.telbevexCaptu.asset.D + " - " + app.telbevexCaptu.project.D;
            TeamText = app.telbevexCaptu.team.D;

            // Falls back to an empty string when the user has no initials, so the label never
            // shows null.
            TeamRoleText = app.telbevexCaptu.team_user.GetInitials() ?? "";

            UserText = app.telbevexCaptu.user.D;

            if (app.telbevexCaptu.team_user.GetDerivedRole() == Rel_Parent_User.enRole.Tester)
                _limit_to_user = true;
            else
                _limit_to_user = false;

            TabPages.Add(new UserDashboardItem_VM(Contexts.PivotBrowsing));

            if (IsOffline == false)
                TabPages.Add(new UserDashboardItem_VM(Contexts.SearchForAssetItem));
            
            TabPages.Add(new UserDashboardItem_VM(Contexts.RaiseAdhocs));
            TabPages.Add(new UserDashboardItem_VM(Contexts.TravelMode));

            TabPageCount = TabPages.Count;

            try
            {
                await SetSelectedTabItem_Async(TabPages.FirstOrDefault());
            }
            catch (Exception ex)
            {
                // An error while selecting the first tab goes to the page's error handler; the
                // caller still marks the dashboard loaded.
                await UnhandledPageExceptionEncountered_X(ex);
            }
        }

        /// <summary>
        /// The tab must be a UserDashboardItem_VM, or the cast throws. All four views are hidden
        /// and all tabs deselected before the chosen one is set up, so only one view is visible at
        /// a time. A Contexts value with no view here leaves SelectedView null and loads nothing.
        /// </summary>
        public override async Task SelectAndLoadTab(BaseTabItem_VM tab, bool forceReloadIfItsAlreadyLoaded)
        {
            var currentApp = (App)App.Current!;
            UserDashboardItem_VM tab1 = (UserDashboardItem_VM)tab;
            BaseView_VM? view_vm = null;

            vm_Pivot.IsVisible = false;
            vm_Adhocs.IsVisible = false;
            vm_Search.IsVisible = false;
            vm_TravelMode.IsVisible = false;

            DeselectAllTabs();

            tab1.IsSelected = true;

            switch (tab1.Context)
            {
                case Contexts.PivotBrowsing:
                    view_vm = vm_Pivot;
                    break;
                case Contexts.RaiseAdhocs:
                    view_vm = vm_Adhocs;
                    break;
                case Contexts.SearchForAssetItem:
                    view_vm = vm_Search;
                    break;
                case Contexts.TravelMode:
                    view_vm = vm_TravelMode;
                    break;
            }
            SelectedView = view_vm;

            if (view_vm != null)
            {
                // A view that is already loaded is only shown again unless the caller forces a
                // reload, as Menu_Refresh does.
                if (view_vm.IsLoaded == true && forceReloadIfItsAlreadyLoaded == false)
                {
                    Log($"LoadSelectedTab - {tab1.Context} - already loaded");
                }
                else
                {
                    Log($"LoadSelectedTab - {tab1.Context} - begin");
                    switch (tab1.Context)
                    {
                        case Contexts.PivotBrowsing:
                            await SwitchTab_PivotBrowsing();
                            break;
                        case Contexts.RaiseAdhocs:
                            await SwitchTab_RaiseAdhocs();
                            break;
                        case Contexts.SearchForAssetItem:
                            await SwitchTab_SearchForAssetItem();
                            break;
                        case Contexts.TravelMode:
                            await SwitchTab_TravelMode();
                            break;
                    }

                    Log($"LoadSelectedTab - {tab1.Context} - vm created and property changed called");
                    // Set after the load finishes, so the SwitchTab methods see the state from
                    // before this load.
                    view_vm.IsLoaded = true;
                }

                view_vm.IsVisible = tab.IsSelected == true;
            }
        }


        /// <summary>
        /// On the first visit the browse view is built from the first pivot tree; a later forced
        /// reload calls Refresh instead. With no team options the tab stays empty, and with no
        /// pivot trees the view is told there is none.
        /// </summary>
        private async Task SwitchTab_PivotBrowsing()
        {
            var currentApp = (App)App.Current!;
            if (currentApp.CurrentTeamOptions == null)
            {
                Log($"[{Thread.CurrentThread.ManagedThreadId}] a.CurrentTeamOptions is null");
                return;
            }

            if (currentApp.CurrentTeamOptions.PivotTrees == null ||
                currentApp.CurrentTeamOptions.PivotTrees.Count == 0)
            {
                await vm_Pivot.HasNoPivotTree();
                return;
            }

            if (vm_Pivot.IsLoaded == false)
            {
                await vm_Pivot.LoadFromPivotTree(currentApp.CurrentTeamOptions.PivotTrees[0]);
            }
            else
            {
                await vm_Pivot.Refresh();
            }
        }

        private async Task SwitchTab_RaiseAdhocs()
        {
            await vm_Adhocs.Refresh(true);
        }

        private async Task SwitchTab_SearchForAssetItem()
        {
        }

        private async Task SwitchTab_TravelMode()
        {
            await vm_TravelMode.Load();
        }

        /// <summary>
        /// Besides the base reset, it clears the header texts and the loaded flag, so the next
        /// ApplyQueryAttributes rebuilds everything. Errors while resetting the child views go to
        /// the page's error handler instead of being thrown.
        /// </summary>
        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();

            ClientAssetProjectText = "";
            TeamText = "";
            TeamRoleText = "";
            UserText = "";
            IsDashboardLoaded = false;
            try
            {
                vm_Adhocs.ResetOnMainThread();
                vm_Pivot.ResetOnMainThread();
                vm_Search.ResetOnMainThread();
                vm_TravelMode.ResetOnMainThread();

                vm_Adhocs.IsVisible = false;
                vm_Search.IsVisible = false;
               vm_TravelMode.IsVisible = false;
            }
            catch (Exception ex)
            {
                var x = UnhandledPageExceptionEncountered_X(ex);
            }
        } 
    }
}
