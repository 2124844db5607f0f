/*
 * Runs a details screen that shows an existing activity, a new ad-hoc activity raised from a
 * template, or a standalone object, as a set of tabs. Shell navigation calls ApplyQueryAttributes,
 * which resets the page, loads one of these three sources by the query keys, and then builds the
 * tab list from whichever of _afl, _template and _simWrapper ended up set. Tabs are loaded lazily:
 * SelectAndLoadTab fills a tab's view model the first time it is shown, reading the same shared
 * fields. SaveChangeSet gathers edits from the data, raise and submit tabs into a local change set
 * record and its child rows, then hands that record to the uploader.
 */
using Telbevex.Base.CompositeObjects;
using static Telbevex.Base.MobileUser.Browsing;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Popups;
using Telbevex.MobileMAUI.Views;
using Telbevex.MobileMAUI.Views.ActivityStatus;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.MobileMAUI.Views.CollectionList;
using Telbevex.MobileMAUI.Views.DAD;
using Telbevex.MobileMAUI.Views.DataCarousel;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Telbevex.MobileMAUI.Views.RaiseAdhoc;
using Telbevex.MobileMAUI.Views.SubmitActivity;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.TrafficRouter.MobileTelbevex;
using System.Collections.ObjectModel;
using System.Web;

namespace Telbevex.MobileMAUI.Pages.DetailsActivity
{
    /// <summary>
    /// Page view model that owns the tab collection and the loaded activity, template and object
    /// shared by all tab view models, which receive this instance in their constructors.
    /// </summary>
    public class ActivityDetails2_VM : BaseTabbedPage_VM, IQueryAttributable
    {
        #region Nav - query

        /// <summary>
        /// Query keys read by ApplyQueryAttributes; each value is URL-decoded and parsed as an
        /// integer, so a non-numeric value throws FormatException.
        /// </summary>
        public static string KEY_ai = "ai"; // activity id
        public static string KEY_template = "template";
        public static string KEY_xo = "xo";

        #endregion


        #region 
        /// <summary>
        /// Loaded activity bundle; set only by ApplyQueryAttributes_ForAnActivity and cleared by
        /// ResetOnMainThread, and read-only to other classes through afl.
        /// </summary>
        ActivityFullyLoaded _afl;
        public ActivityFullyLoaded afl { get { return _afl; } }
        public ActivityTemplate _template { get; set; }
        public int _activity_id { get; set; }
        public int _template_id { get; set; }
        public int _xo_id { get; set; }
        /// <summary>
        /// Wrapped object whose presence adds the geo and DAD tabs; it comes from the loaded
        /// activity or from a direct load by _xo_id.
        /// </summary>
        public SimObjectWrapper _simWrapper;
        # endregion



        #region Dot Ctors


        /// <summary>
        /// Only this constructor turns on HasMenu; the parameterless one leaves it at whatever the
        /// base sets.
        /// </summary>
        public ActivityDetails2_VM(bool debugConstantEnabled) : base(debugConstantEnabled)
        {
            HasMenu = true;
        }

        public ActivityDetails2_VM() : base(false)
        {

        }

        # endregion




        #region Binding Objects

        /// <summary>
        /// Clears every per-navigation field and the tab list so a reused page shows nothing from
        /// the previous item; it also turns on the busy indicator, which ApplyQueryAttributes turns
        /// off at the end.
        /// </summary>
        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();
            var app = (App)App.Current;
            Update_Busy_Status(true, "Loading...");

            if (TabPages != null)
            {
                TabPages.Clear();
                // Views bound to SelectedTabItems are told to recompute now that no tab is left to
                // be selected.
                RaisePropertyChanged("SelectedTabItems");
            }

            this._activity_id = 0;
            this._template_id = 0;
            _template = null;
            _afl = null;
            _existingChangeSet = null;
            _simWrapper = null;
            _xo_id = 0;
            Title = "Activity Details";

        }

        /// <summary>
        /// Navigation entry point: the first matching key decides the mode, so "ai" wins over
        /// "template", which wins over a lone "xo"; "xo" alongside "template" only names the object
        /// the ad-hoc is raised against.
        /// </summary>
        public async void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            // The reset touches bound properties, so it must run on the UI thread; off that thread
            // it is queued rather than run inline.
            if (MainThread.IsMainThread)
            {
                ResetOnMainThread();
            }
            else
            {
                MainThread.BeginInvokeOnMainThread(this.ResetOnMainThread);
            }
            if (query.ContainsKey(KEY_ai))
            {
                // Only positive ids trigger a load; for example "ai=0" parses to 0 and skips
                // loading, leaving only the submit tab to be built.
                _activity_id = Int32.Parse(HttpUtility.UrlDecode(query[KEY_ai].ToString()).ToString());
                if (_activity_id > 0)
                    await ApplyQueryAttributes_ForAnActivity();
            }
            else if (query.ContainsKey(KEY_template))
            {
                _template_id = Int32.Parse(HttpUtility.UrlDecode(query[KEY_template].ToString()).ToString());
                if (query.ContainsKey(KEY_xo))
                    _xo_id = Int32.Parse(HttpUtility.UrlDecode(query[KEY_xo].ToString()).ToString());
                if (_template_id > 0)
                    await ApplyQueryAttributes_ForAnAdhoc();
            }
            else
            {
                if (query.ContainsKey(KEY_xo))
                {
                    _xo_id = Int32.Parse(HttpUtility.UrlDecode(query[KEY_xo].ToString()).ToString());
                    if (_xo_id > 0)
                        await ApplyQueryAttributes_ForAnXObj();
                }
            }
            // Tabs are built even if a load failed or found nothing, so the page always ends up
            // with at least the submit tab.
            UpdateTitleView();
            await ApplyQueryAttributes_Load_AddTabs();
            Update_Busy_Status(false);
        }

        /// <summary>
        /// Builds tabs in a fixed order: raise or summary, one tab per data section, history, then
        /// geo and DAD tabs, with submit always last. For an activity with three data sections and
        /// no object this gives Summary, Data 1 to 3, History, Submit: six tabs.
        /// </summary>
        protected override async Task ApplyQueryAttributes_Load_AddTabs()
        {
            var app = (App)App.Current;
            var debug_enabled = DebugConstantEnabled;
            var hasActivity = _afl != null && _afl.Activity != null;
            var hasTemplate = _template != null;
            var hasSimWrapper = _simWrapper != null;

            #region Add activity tabs

            // A template means a new ad-hoc, so it gets the raise tab instead of a summary; when
            // both are absent neither tab is added.
            if (hasTemplate)
            {
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.ActivityRaiseNewAdhoc, new RaiseAdhoc_VM(this)));
            }
            else if (hasActivity)
            {
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.ActivitySummary, new ActivityStatus_VM(this)));
            }

            if (hasActivity || hasTemplate)
            {
                // Kept in a field because SaveChangeSet later pulls the data, file and sign-off
                // changes out of this same instance.
                vm_ActivityData = new MobileData_VM(this);

                if (hasActivity)
                    vm_ActivityData.Init(_afl, _afl.Activity.InstanceAtts, afl.isActivityDataEntryEnabled, _existingChangeSet);
                else if (hasTemplate)
                    vm_ActivityData.Init(_template, true);

                // ChildIndex counts data sections from 1 in their order, independent of their
                // position in TabPages.
                var x = 1;
                foreach (var s in vm_ActivityData.Sections)
                {
                    var ts = new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.ActivityData, s);
                    // A section with no header gets an empty tab caption rather than null.
                    ts.Text = s.Header ?? "";
                    ts.ChildIndex = x;
                    x++;
                    TabPages.Add(ts);
                }

            }
            if (hasActivity)
            {
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.ActivityHistory, new ActivityHistory_VM(this)));
            }
            #endregion


            #region Add DAD tabs
            if (hasSimWrapper)
            {
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.GeoPosition, new GeoCell_VM(this)));
            }
            if (hasSimWrapper)
            {
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADSummary, new SimObjectSummary_VM(this)));
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADData, new MobileData_VM(this)));
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADAttachments, new SimObjectFiles_VM(this)));
                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADRelationships1, new SimRelationsAndLayerLinks_VM(this)));

                // The contained components and connectors tabs appear only for objects whose B and
                // C fields hold exactly these values.
                if (_simWrapper.Obj.B == 14 && _simWrapper.Obj.C == 1819)
                {
                    TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADContainedComponents, new SimContainedChildren_VM(this, SimContainedChildren_VM.Contexts.Components)));
                    TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADContainedConnectors, new SimContainedChildren_VM(this, SimContainedChildren_VM.Contexts.Connectors)));
                }
                // The connections tab appears only when the object has at least one entry in Block
                // or Wiring.
                if ((_simWrapper.Block != null && _simWrapper.Block.Count > 0) || (_simWrapper.Wiring != null && _simWrapper.Wiring.Count > 0))
                {
                    TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADConnections, new SimConnections_VM(this)));
                }

                TabPages.Add(new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.DADRelatedActivities, new ObjListView_VM(this)));
            }
            #endregion




            #region Add submit tab
            // The submit tab replaces its default colour schemes with one light-theme and one
            // dark-theme scheme so it stands out from the other tabs.
            var submitTab = new DetailsTabItem_VM(DetailsTabItem_VM.Contexts.ActivitySubmit, new SubmitActivity_VM(this));
            submitTab.ColorSchemes.Clear();

            var csLightMode = new ColorScheme(AppTheme.Light, false, Microsoft.Maui.Graphics.Colors.White, Microsoft.Maui.Graphics.Colors.DarkGreen, Microsoft.Maui.Graphics.Colors.Gray, Microsoft.Maui.Graphics.Colors.Green);
            submitTab.ColorSchemes.Add(csLightMode);

            var csDarkMode = new ColorScheme(AppTheme.Dark, false, Microsoft.Maui.Graphics.Colors.Black, Microsoft.Maui.Graphics.Colors.DarkGreen, Microsoft.Maui.Graphics.Colors.White, Microsoft.Maui.Graphics.Colors.White);
            submitTab.ColorSchemes.Add(csDarkMode);


            TabPages.Add(submitTab);

            #endregion



            // Published count of tabs for bindings; taken after every tab has been added.
            TabPageCount = TabPages.Count;
            // Tablets show a tab straight away and open the side menu; phones always start on the
            // first activity tab.
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                if (hasTemplate && SelectedItem == null)
                {
                    await SetSelectedTabItem_Async(ActivityTabItems.FirstOrDefault());
                }
                if (hasActivity && SelectedItem == null)
                {
                    // An activity opens on its first data section rather than its summary; if it
                    // has no sections FirstOrDefault passes null.
                    await SetSelectedTabItem_Async(TabPages.FirstOrDefault(x => ((DetailsTabItem_VM)x).Context == DetailsTabItem_VM.Contexts.ActivityData));
                }
                else if (hasSimWrapper && SelectedItem == null)
                {
                    await SetSelectedTabItem_Async(TabPages.FirstOrDefault(x => ((DetailsTabItem_VM)x).Context == DetailsTabItem_VM.Contexts.DADSummary));
                }
                else
                {
                    await SetSelectedTabItem_Async(ActivityTabItems.FirstOrDefault());
                }
                await MenuAboutToOpen();
            }
            else
            {
                await SetSelectedTabItem_Async(ActivityTabItems.FirstOrDefault());
            }

           
            // These lists are computed on each read, so the views must be told to re-read them
            // after the tab list changes.
            RaisePropertyChanged("ActivityTabItems");
            RaisePropertyChanged("DADTabItems");
            RaisePropertyChanged("SideMenuItems");
        }


        /// <summary>
        /// Loads the activity only once per navigation; ResetOnMainThread nulls _afl so each new
        /// navigation reloads.
        /// </summary>
        async Task ApplyQueryAttributes_ForAnActivity()
        {
            if (_afl == null)
            {
                var app = (App)App.Current;
                Update_Busy_Status(true, "Loading activity...");
                var activity_route = new ActivityLoadRoute(app.aeParams, app.GetRole(), _activity_id);
                this._afl = await activity_route.Go(false, false);
                // Call results are reported to the base before ErrorEncountered is checked, so the
                // base can record any error from this load.
                PageHasReceivedCallInfo(app.pipeAE, activity_route.callinfo);
                if (base.ErrorEncountered)
                {
                    // On error the object, title and change set stay unset, and the page is built
                    // with only the submit tab.
                    return;
                }
                // Offline, any change set saved earlier on the device is loaded so its edits can
                // be shown again; online, _existingChangeSet stays null after the reset.
                if (!app.IsOnline())
                {
                    await LoadChangeSet();
                }
                _simWrapper = _afl.SimWrapper;
                Title = _afl.Activity?.D;


            }
        }

        /// <summary>
        /// Finds the template among the current ad-hoc templates by id; when none matches,
        /// _template stays null, the title is just "Raise: ", and no raise tab is built.
        /// </summary>
        async Task ApplyQueryAttributes_ForAnAdhoc()
        {
            var app = ((App)App.Current);

            var adhocs = await app.GetCurrentAdhocs();
            _template = adhocs.FirstOrDefault(x => x.id == _template_id);
            Title = "Raise: " + _template?.D;

            // When the query also named an object, it is loaded so the ad-hoc is raised against it
            // and the DAD tabs appear next to the raise tab.
            if (_xo_id > 0)
            {
                var xo_route = new SimObjectWrapperRoute(app.aeParams, _xo_id);
                this._simWrapper = await xo_route.Go(false, false);
                PageHasReceivedCallInfo(app.pipeAE, xo_route.callinfo);
                if (base.ErrorEncountered)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Loads a standalone object; on error the title is left at its default.
        /// </summary>
        async Task ApplyQueryAttributes_ForAnXObj()
        {
            var app = ((App)App.Current);
            var xo_route = new SimObjectWrapperRoute(app.aeParams, _xo_id);
            this._simWrapper = await xo_route.Go(false, false);
            PageHasReceivedCallInfo(app.pipeAE, xo_route.callinfo);
            if (base.ErrorEncountered)
            {
                return;
            }
            Title = _simWrapper?.Obj?.D;
        }

        /// <summary>
        /// Backs the phone next-tab button; the setter always raises PropertyChanged, even when the
        /// value is unchanged.
        /// </summary>
        bool _isNextTabEnabled = false;
        public bool NextTabEnabled
        {
            get
            {
                return _isNextTabEnabled;
            }
            set
            {
                _isNextTabEnabled = value;
                RaisePropertyChanged("NextTabEnabled");
            }
        }

        bool _isPreviousTabEnabled = false;
        public bool PreviousTabEnabled
        {
            get
            {
                return _isPreviousTabEnabled;
            }
            set
            {
                _isPreviousTabEnabled = value;
                RaisePropertyChanged("PreviousTabEnabled");
            }
        }


        /// <summary>
        /// Menu captions; MenuItemClicked matches FUNC_Dashboard by text, so the label and the
        /// check change together.
        /// </summary>
        public const string FUNC_Dashboard = "Back to Dashboard";
        public const string FUNC_Submit = "Finalise";

        /// <summary>
        /// Each of these lists is rebuilt from TabPages on every read and casts every tab to
        /// DetailsTabItem_VM, so other tab types in TabPages would throw here.
        /// </summary>
        public List<BaseTabItem_VM> ActivityTabItems
        {
            get
            {
                return this.TabPages.Where(x => ((DetailsTabItem_VM)x).IsActivity()).ToList();
            }
        }

        public List<BaseTabItem_VM> DADTabItems
        {
            get
            {
                return this.TabPages.Where(x => ((DetailsTabItem_VM)x).IsDAD()).ToList();
            }
        }

        public List<BaseTabItem_VM> MenuTabItems
        {
            get
            {
                return this.TabPages.Where(x => ((DetailsTabItem_VM)x).IsMenu()).ToList();
            }
        }

        /// <summary>
        /// Never null: returns an empty list when no tab is selected.
        /// </summary>
        public List<BaseTabItem_VM> SelectedTabItems
        {
            get
            {
                var list = this.TabPages.Where(x => ((DetailsTabItem_VM)x).IsSelected).ToList();

                if (list != null && list.Count > 0)
                {
                    return list;
                }
                else
                {
                    return new List<BaseTabItem_VM>();
                }
            }
        }

        /// <summary>
        /// Returns null on anything but a tablet, so the side menu list is only bound on tablets.
        /// </summary>
        public ObservableCollection<BaseTabItemList_VM> SideMenuItems
        {
            get
            {
                // only load sidemenu for user on ipad
                if (DeviceInfo.Idiom == (DeviceIdiom.Tablet))
                {
                    return PageMenuItems;
                }
                return null;
            }
        }

        /// <summary>
        /// Gives the side menu a star share of the width on tablets and a zero width elsewhere,
        /// hiding it.
        /// </summary>
        public GridLength SideMenuWidth
        {
            get
            {
                if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                {
                    return new GridLength(1, GridUnitType.Star);
                }
                return new GridLength(0);
            }
        }

        /// <summary>
        /// Builds the popup menu: a group with dashboard, refresh and menu tabs first, then on
        /// phones extra Activity and Additional Info groups, each added only when it has tabs.
        /// </summary>
        protected override void LoadMenu()
        {
            var main = new BaseTabItemList_VM("Menu");
            main.PageMenuItems.Add(new BaseTabItem_VM(FUNC_Dashboard, false) { GlyphIcon = "\uE05C" });
            // FUNC_Refresh comes from the base class and is left to base.MenuItemClicked to
            // handle.
            main.PageMenuItems.Add(new BaseTabItem_VM(FUNC_Refresh, true));
            foreach (var tab in MenuTabItems)
                main.PageMenuItems.Add(tab);
            PageMenuItems.Add(main);

            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                if (ActivityTabItems.Count > 0)
                {
                    var activity = new BaseTabItemList_VM("Activity");
                    foreach (var tab in ActivityTabItems)
                        activity.PageMenuItems.Add(tab);
                    PageMenuItems.Add(activity);
                }

                if (DADTabItems.Count > 0)
                {
                    var dad = new BaseTabItemList_VM("Additional Info");
                    foreach (var tab in DADTabItems)
                        dad.PageMenuItems.Add(tab);
                    PageMenuItems.Add(dad);
                }
            }
        }

        /// <summary>
        /// Tab items are checked first by type so they go straight to tab loading; other items are
        /// told apart by their text.
        /// </summary>
        protected async override Task MenuItemClicked(BasePopupPage_VM popupPage_VM)
        {
            if (popupPage_VM.pageMenuItem is DetailsTabItem_VM)
            {
                await SelectAndLoadTab((DetailsTabItem_VM)popupPage_VM.pageMenuItem, false);
                return;
            }
            else if (popupPage_VM.pageMenuItem.Text == FUNC_Dashboard)
            {
                await Navigate.Dashboard();
            }
            else
            {
                await base.MenuItemClicked(popupPage_VM);
            }
        }
        #endregion

        string _SelectedTabGlyphIcon = null;
        public string SelectedTabGlyphIcon
        {
            get
            {
                return _SelectedTabGlyphIcon;
            }
            set
            {
                _SelectedTabGlyphIcon = value;
                RaisePropertyChanged("SelectedTabGlyphIcon");
            }
        }

        string _SelectedTabText = null;
        public string SelectedTabText
        {
            get
            {
                return _SelectedTabText;
            }
            set
            {
                _SelectedTabText = value;
                RaisePropertyChanged("SelectedTabText");
            }
        }

        MobileData_VM vm_ActivityData = null;

        /// <summary>
        /// Marks the tab as the only selected one, fills its view model the first time unless a
        /// reload is forced, then updates the caption, icon and navigation state. A tab whose view
        /// model is null is still selected but nothing is loaded for it.
        /// </summary>
        public override async Task SelectAndLoadTab(BaseTabItem_VM tab, bool forceReloadIfItsAlreadyLoaded)
        {
            Update_Busy_Status(true, "Loading tab...");
            try
            {


                var app = (App)App.Current;
                // A tab that is not a DetailsTabItem_VM throws here and ends up in the error alert
                // below.
                var tabA = (DetailsTabItem_VM)tab;
                Log($"LoadSelectedTab {forceReloadIfItsAlreadyLoaded} {tabA?.Context}");

                DeselectAllTabs();
                tabA.IsSelected = true;

                var view_vm = tabA.vm_View;
                if (view_vm != null)
                {
                    // IsLoaded makes each tab load once per navigation; a forced reload runs the
                    // loader again on the same view model.
                    if (view_vm.IsLoaded && !forceReloadIfItsAlreadyLoaded)
                    {
                        Log($"LoadSelectedTab - {tabA.Context} - already loaded");
                    }
                    else
                    {
                        Log($"LoadSelectedTab - {tabA.Context} - begin");
                        switch (tabA.Context)
                        {

                            case (DetailsTabItem_VM.Contexts.ActivitySummary):
                                {
                                    await LoadTab_ActivitySummary(tabA);
                                }
                                break;

                            // Data section view models were already initialised through
                            // vm_ActivityData when the tabs were built, so this loader does no
                            // work.
                            case (DetailsTabItem_VM.Contexts.ActivityData):
                                {
                                    await LoadTab_ActivityData(tabA);
                                }
                                break;

                            case (DetailsTabItem_VM.Contexts.ActivityFiles):
                                {
                                    await LoadTab_ActivityFiles(tabA);
                                }
                                break;

                            case (DetailsTabItem_VM.Contexts.ActivityHistory):
                                {
                                    await LoadTab_ActivityHistory(tabA);
                                }
                                break;


                            case (DetailsTabItem_VM.Contexts.ActivitySubmit):
                                {
                                    await LoadTab_ActivitySubmit(tabA);
                                }
                                break;

                            case (DetailsTabItem_VM.Contexts.ActivityRaiseNewAdhoc):
                                {
                                    await LoadTab_ActivityRaiseAdhoc(tabA);
                                }
                                break;


                            case (DetailsTabItem_VM.Contexts.DADSummary):
                                {
                                    await LoadTab_DADSummary(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.DADData):
                                {
                                    await LoadTab_DADData(tabA);
                                }
                                break;


                            case (DetailsTabItem_VM.Contexts.DADAttachments):
                                {
                                    await LoadTab_DADAttachments(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.DADConnections):
                                {
                                    await LoadTab_DADConnections(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.DADRelationships1):
                                {
                                    await LoadTab_DADRelationships(tabA);
                                }
                                break;



                            case (DetailsTabItem_VM.Contexts.DADContainedComponents):
                                {
                                    await LoadTab_DADContainedComponents(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.DADContainedConnectors):
                                {
                                    await LoadTab_DADContainedConnectors(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.DADRelatedActivities):
                                {
                                    await LoadTab_DADRelatedActivities(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.DADRaiseAdhoc):
                                {
                                    await LoadTab_DADRaiseAdhoc(tabA);
                                }
                                break;
                            case (DetailsTabItem_VM.Contexts.GeoPosition):
                                {
                                    await LoadTab_GeoPosition(tabA);
                                }
                                break;
                        }
                        Log($"LoadSelectedTab - {tabA.Context} - vm created and property changed called");
                        // Set even when the context matched no case, so such a tab is treated as
                        // loaded from then on.
                        view_vm.IsLoaded = true;
                    }
                    // Only phones show next and previous buttons, so their state is refreshed only
                    // there.
                    if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                    {
                        NextPreviousButtonsStatus();
                        RaisePropertyChanged("NextTabEnabled");
                        RaisePropertyChanged("PreviousTabEnabled");
                    }
                    // Only the selected tab's view is made visible; other views keep their last
                    // visibility value.
                    view_vm.IsVisible = tab.IsSelected;
                }

                SelectedTabText = tab.Text;
                SelectedTabGlyphIcon = tab.GlyphIcon;

                RaisePropertyChanged("SelectedTabItems");
            }
            catch (Exception ex)
            {
                // Errors from any tab loader end up as an alert instead of propagating; the busy
                // indicator is still cleared in the finally block.
                DisplayAlert("Error", ex.Message, "OK");
                return;
            }
            finally
            {
                Update_Busy_Status(false);
            }
        }

        /// <summary>
        /// Enables previous when the selected tab is not first and next when it is not last. With
        /// six tabs and the fifth selected (index 4) both are on; at index 5 only previous is on.
        /// </summary>
        public void NextPreviousButtonsStatus()
        {
            if (TabPages == null)
            {
                NextTabEnabled = false;
                PreviousTabEnabled = false;
                return;
            }

            var currentTab = SelectedTabItems.FirstOrDefault();
            // With no tab selected, IndexOf gets null and returns -1 unless TabPages holds a null
            // entry, which leaves previous off and next on.
            var indexOfCurrentTab = TabPages.IndexOf(currentTab);

            if (TabPages.Count == 0)
            {
                NextTabEnabled = false;
                PreviousTabEnabled = false;
                return;
            }

            PreviousTabEnabled = indexOfCurrentTab > 0;
            NextTabEnabled = indexOfCurrentTab < TabPages.Count - 1;

            RaisePropertyChanged("NextTabEnabled");
            RaisePropertyChanged("PreviousTabEnabled");

        }

        /// <summary>
        /// Steps forward and wraps to the first tab after the last; with six tabs, index 5 goes to
        /// index 0. It does nothing when no tab is selected or the selected tab is not in TabPages.
        /// </summary>
        public async Task MoveToNextTab(bool backwards)
        {
            var app = (App)App.Current;
            var currentTab = SelectedTabItems.FirstOrDefault();

            if (currentTab == null) return;

            var indexOfCurrentTab = TabPages.IndexOf(currentTab);
            if (indexOfCurrentTab == -1) return;

            var indexOfNextTab = indexOfCurrentTab + 1;
            if (indexOfNextTab >= TabPages.Count)
            {
                indexOfNextTab = 0;
            }
            var nextTab = TabPages[indexOfNextTab];

            await this.SelectAndLoadTab(((DetailsTabItem_VM)nextTab), false);
        }

        /// <summary>
        /// Steps back without wrapping: from index 0 the computed -1 is clamped to 0, so the first
        /// tab is selected again and, already loaded, is not refilled.
        /// </summary>
        public async Task MoveToPreviousTab(bool backwards)
        {
            var currentTab = SelectedTabItems.FirstOrDefault();

            if (currentTab == null) return;

            var indexOfCurrentTab = TabPages.IndexOf(currentTab);
            if (indexOfCurrentTab == -1) return;

            var indexOfPrev = indexOfCurrentTab - 1;
            if (indexOfPrev <= 0)
            {
                indexOfPrev = 0;
            }
            var prevTab = TabPages[indexOfPrev];


            await this.SelectAndLoadTab(((DetailsTabItem_VM)prevTab), false);
        }


        /// <summary>
        /// Loads the summary for an activity first and for an ad-hoc only when no activity is
        /// loaded; a view model that is the wrong type or already loaded is left alone.
        /// </summary>
        async Task LoadTab_ActivitySummary(DetailsTabItem_VM tabItem)
        {
            var vm_status = tabItem.vm_View as ActivityStatus_VM;
            if (vm_status == null || vm_status.IsLoaded)
                return;
            else if (_afl != null && _afl.Activity != null)
                await vm_status.Init_ForAnActivity();
            else if (_template != null)
                await vm_status.Init_ForAnAdhoc();

        }

        async Task LoadTab_ActivityData(DetailsTabItem_VM tabItem)
        {
        }

        async Task LoadTab_ActivityFiles(DetailsTabItem_VM tabItem)
        {
        }

        /// <summary>
        /// The history view model is given the activity bundle before Refresh, which needs it; with
        /// no activity the tab stays empty.
        /// </summary>
        async Task LoadTab_ActivityHistory(DetailsTabItem_VM tabItem)
        {
            var vm_refresh = tabItem.vm_View as ActivityHistory_VM;
            if (_afl != null && _afl.Activity != null)
            {
                vm_refresh.Init(_afl);
                await vm_refresh.Refresh();
            }
        }

        /// <summary>
        /// The submit view model receives the current change set, which is null unless one was
        /// loaded offline or created by an earlier save.
        /// </summary>
        async Task LoadTab_ActivitySubmit(DetailsTabItem_VM tabItem)
        {
            var vm_ActivitySubmit = tabItem.vm_View as SubmitActivity_VM;
            if ((_afl != null && _afl.Activity != null) || (_template != null))
            {

                vm_ActivitySubmit.Init(_existingChangeSet);

            }

        }

        /// <summary>
        /// The raise view model receives the object named by "xo", which is null when the query
        /// gave none.
        /// </summary>
        async Task LoadTab_ActivityRaiseAdhoc(DetailsTabItem_VM tabItem)
        {

            var vm_data = tabItem.vm_View as RaiseAdhoc_VM;
            await vm_data.Init(_simWrapper);

        }

        /// <summary>
        /// The map uses the activity's description as its label when there is one, otherwise the
        /// object's.
        /// </summary>
        async Task LoadTab_GeoPosition(DetailsTabItem_VM tabItem)
        {

            var vm_data = tabItem.vm_View as GeoCell_VM;
            if (_simWrapper != null)
            {
                vm_data.Refresh(_afl?.Activity?.D ?? _simWrapper.Obj.D, _simWrapper.GeoCoords);
            }

        }

        /// <summary>
        /// Loads the object for an ad-hoc on demand; it returns at once when an object is already
        /// loaded or no object id was given.
        /// </summary>
        async Task LoadSimWrapperForAdhoc()
        {
            if (_simWrapper != null) return;
            if (_xo_id == 0) return;
            var app = (App)App.Current;
            var xo_route = new SimObjectWrapperRoute(app.aeParams, _xo_id);
            this._simWrapper = await xo_route.Go(false, false);
            PageHasReceivedCallInfo(app.pipeAE, xo_route.callinfo);

        }

        /// <summary>
        /// Each DAD loader reads the shared _simWrapper, which is set whenever DAD tabs are built,
        /// since those tabs exist only when it is non-null.
        /// </summary>
        async Task LoadTab_DADSummary(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as SimObjectSummary_VM;
            vm_data.Init(_simWrapper);

        }

        /// <summary>
        /// The object data tab shows the object's summary attributes under its description.
        /// </summary>
        async Task LoadTab_DADData(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as MobileData_VM;
            vm_data.Init(_simWrapper.Obj.D, _simWrapper.Obj.SummaryAtts);

        }

        async Task LoadTab_DADAttachments(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as SimObjectFiles_VM;
            await vm_data.Init(_simWrapper);

        }

        async Task LoadTab_DADConnections(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as SimConnections_VM;
            vm_data.Init(_simWrapper);

        }

        async Task LoadTab_DADRelationships(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as SimRelationsAndLayerLinks_VM;
            // The relationships tab takes the object wrapped in a shared SimObjectData_VM rather
            // than the wrapper itself.
            vm_data.Init(new Telbevex.Base.ViewModels.SimConnections.SimObjectData_VM(_simWrapper));
        }

        async Task LoadTab_DADContainedComponents(DetailsTabItem_VM tabItem)
        {
            // Components and connectors share a view model type; the Components or Connectors
            // context it was built with picks what it lists.
            var vm_data = tabItem.vm_View as SimContainedChildren_VM;
            vm_data.Init(_simWrapper);

        }

        async Task LoadTab_DADContainedConnectors(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as SimContainedChildren_VM;
            vm_data.Init(_simWrapper);

        }

        async Task LoadTab_DADRelatedActivities(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as ObjListView_VM;
            // Lists activities related to the object, with an empty third argument, then refreshes
            // to fetch them.
            vm_data.Init(_simWrapper.Obj, BrowseContexts.RelatedActivities, "");
            await vm_data.Refresh();
        }

        async Task LoadTab_DADRaiseAdhoc(DetailsTabItem_VM tabItem)
        {
            var vm_data = tabItem.vm_View as ObjListView_VM;
            vm_data.Init(_simWrapper.Obj, BrowseContexts.Templates, "");
            await vm_data.Refresh();
        }

        #region Change Set - submit and upload
        /// <summary>
        /// Local change set for this activity or ad-hoc; null until loaded offline or created by
        /// the first SaveChangeSet.
        /// </summary>
        public ChangeSetForMobile _existingChangeSet = null;

        /// <summary>
        /// Looks up a change set stored on the device for this activity id and, when one exists,
        /// loads its child records as well.
        /// </summary>
        async Task LoadChangeSet()
        {
            _existingChangeSet = null;
            if (_activity_id == 0 || _afl == null) return;

            var app = (App)App.Current;
            _existingChangeSet = await ChangeSetFunctions.GetExistingChangeSetForActivity(app.pipeAE.db2.db, _activity_id);
            if (_existingChangeSet != null)
            {
                await ChangeSetFunctions.FullLoad(app.pipeAE.db2.db, _existingChangeSet);
            }
        }

        /// <summary>
        /// Saves the screen's edits into the local change set, creating it on first save, then
        /// hands it to the uploader. The order matters: the change set must have an idKey before
        /// any child rows are written against it.
        /// </summary>
        public async Task SaveChangeSet(DestinationStatus_MAUI op)
        {



            var app = ((App)App.Current);

            // The submit tab is always added last by ApplyQueryAttributes_Load_AddTabs, so after
            // tabs are built it is present here.
            var activityTabItem = TabPages.FirstOrDefault(x => ((DetailsTabItem_VM)x).vm_View is SubmitActivity_VM);
            var vm_ActivitySubmit = ((DetailsTabItem_VM)activityTabItem).vm_View as SubmitActivity_VM;


            #region Collect stuff to save in change set
            string Activity_Description = "";
            int Activity_id = 0, SimObj_Manual_Id = 0;
            var SimObj_Name = "";
            // Defaults of 0 and empty strings stand when no activity or object was loaded, for
            // example when raising an ad-hoc.
            if (_afl != null && _afl.Activity != null)
            {
                Activity_id = _afl.Activity.id;
                Activity_Description = _afl.Activity.D;
            }
            if (_afl != null && _afl.SimWrapper != null)
            {
                SimObj_Manual_Id = _afl.SimWrapper.Obj.id;
                SimObj_Name = _afl.SimWrapper.Obj.D;
            }



            List<ChangeSet_FileAddition> blobDataChanges = null;
            List<ChangeSet_DataChange> dataChanges = null;
            List<ChangeSet_SignOff> signoffs = null;
            // vm_ActivityData is null only when neither an activity nor a template was loaded;
            // then no data, file or sign-off changes are saved.
            if (vm_ActivityData != null)
            {
                blobDataChanges = vm_ActivityData.GetBlobDataChanges();
                dataChanges = vm_ActivityData.GetDataChanges();
                signoffs = vm_ActivityData.GetSignoffs();
            }

            #endregion




            #region If no change set we need to create change set, resets values as required
            if (_existingChangeSet == null)
            {
                // A new change set records the activity id and the object from the activity
                // bundle; for an ad-hoc these are replaced with the raise tab's choice below.
                var newChangeSet = new ChangeSetForMobile()
                {
                    Activity_id = Activity_id,
                    Raising_SimObj_Manual_Id = SimObj_Manual_Id,
                    Raising_Desc = SimObj_Name
                };
                if (_template != null)
                {
                    // Template field E is stored as the raising ruleset id.
                    newChangeSet.Raising_Ruleset_id = _template.E;
                    newChangeSet.Raising_Template_id = _template.id;
                    Activity_Description = _template.D;
                    var raise_vm = ((DetailsTabItem_VM)TabPages.FirstOrDefault(x => ((DetailsTabItem_VM)x).vm_View is RaiseAdhoc_VM)).vm_View as RaiseAdhoc_VM;
                    if (raise_vm != null)
                    {
                        newChangeSet.Raising_Desc = raise_vm.Get_Raising_Desc();
                        newChangeSet.Raising_SimObj_Manual_Id = raise_vm.Get_Raising_SimObj_id();
                    }
                    // An ad-hoc description combines the template and raising descriptions, for
                    // example "Inspection: Pole 12" from a template "Inspection" raised against
                    // "Pole 12".
                    Activity_Description = $"{Activity_Description}: {newChangeSet.Raising_Desc}";
                    // An ad-hoc saved with no chosen state defaults to Response; this writes into
                    // the caller's op object, so the caller sees the change.
                    if (op.destState == ActivityInstance.State.None)
                    {
                        op.destState = ActivityInstance.State.Response;
                    }
                }

                // Inserting returns the key that every later child record of this change set is
                // stored under.
                newChangeSet.idKey = await ChangeSetFunctions.InsertChangeSet(app.pipeAE.db2.db, newChangeSet);
                _existingChangeSet = newChangeSet;
            }
            #endregion



            #region Update existing change set
            // add the user comments
            _existingChangeSet.Activity_Description = Activity_Description;
            // The comments come from the submit tab, so it must have been built for this call to
            // work.
            _existingChangeSet.UserComments = vm_ActivitySubmit.AdditionalComments;

            // selected state
            if (op.destState != ActivityInstance.State.None)
                _existingChangeSet.NewState = (int)op.destState;
            else if (afl != null && afl.Activity != null)
                _existingChangeSet.NewState = (int)afl.Activity.C;

            // save the change set to database
            await ChangeSetFunctions.UpdateChangeSet(app.pipeAE.db2.db, _existingChangeSet);


            // save the data changes into the database
            if (blobDataChanges != null && blobDataChanges.Count > 0)
            {
                await ChangeSetFunctions.UpdateChangeSetWithFileAdditions(app.pipeAE.db2.db, _existingChangeSet.idKey, blobDataChanges);
            }

            if (dataChanges != null && dataChanges.Count > 0)
            {
                await ChangeSetFunctions.UpdateChangeSetWithDataChanges(app.pipeAE.db2.db, _existingChangeSet.idKey, dataChanges);
            }

            if (signoffs != null && signoffs.Count > 0)
            {
                await ChangeSetFunctions.UpdateChangeSetWithSignoffs(app.pipeAE.db2.db, _existingChangeSet.idKey, signoffs);
            }

            // Attachments added on the submit tab are saved as file additions in a second call,
            // after those from the data sections.
            if (vm_ActivitySubmit.vm_Attachments.Attachments.Count > 0)
            {
                var csf = new List<ChangeSet_FileAddition>();
                foreach (var csitem in vm_ActivitySubmit.vm_Attachments.Attachments)
                {
                    csf.Add(((CarouselItemChangeSet_VM)csitem).csf);
                }
                await ChangeSetFunctions.UpdateChangeSetWithFileAdditions(app.pipeAE.db2.db, _existingChangeSet.idKey, csf);
            }



            // save the email notifications into the database
            var emails = vm_ActivitySubmit.GetSelectedEmails();
            string emailString = null;
            if (emails != null && emails.Count > 0)
            {
                // Selected addresses are stored as one comma-joined value, for example "a@x,b@y"
                // for two entries.
                emailString = String.Join(",", emails);
            }
            if (emailString != null && emailString.Length > 0)
            {
                // The email setting is a generic data row tied to this change set by its idKey,
                // with parent type 1.
                var genericData = new GenericData()
                {
                    Parent_id = _existingChangeSet.idKey,
                    Parent_Type = 1,
                    Value = emailString
                };
                _existingChangeSet.IncludedEmailSubscriptions = genericData;
                await ChangeSetFunctions.UpdateChangeSetWithEmailSettings(app.pipeAE.db2.db, _existingChangeSet.idKey, genericData);
            }
            #endregion


            // The uploader is told about the change set only after every local write above has
            // been awaited.
            await app.Uploader.ChangeSetHasBeenAdded(_existingChangeSet);

        }

        #endregion
    }
}
