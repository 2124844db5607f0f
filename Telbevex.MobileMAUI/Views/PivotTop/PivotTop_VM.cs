/*
 * Loads and displays a pivot tree as two root lists, one for the team's activities and one for the
 * user's own, and expands nodes in those lists on demand. LoadFromPivotTree stores the selected
 * tree and calls Refresh, which runs PivotTopRoute once and fills both root node collections and
 * their activity totals. Either expand command clears the tapped node's children, fetches them
 * through LoadChildren with PivotBrowseRoute and the node's ancestor path, and adds them back.
 * Selected_pt must be set before Refresh or any expansion, because both read its Item1 as the tree
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Telbevex.Base;
using Telbevex.Base.MobileUser;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.MobileMAUI.Popups;
using Telbevex.MobileMAUI.Popups.Upload;
using Telbevex.TrafficRouter.MobileAE;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using Microsoft.Maui.Media;
using Mopups.Services;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.PivotTop
{
    public class PivotTop_VM : BaseView_VM
    {
        /// <summary>
        /// Set only by HasNoPivotTree, for the empty-state case, and cleared again by
        /// ResetOnMainThread.
        /// </summary>
        bool _HasNoTeamPivotTree;
        public bool HasNoTeamPivotTree
        {
            get
            {
                return _HasNoTeamPivotTree;
            }
            set
            {
                _HasNoTeamPivotTree = value;
                RaisePropertyChanged("HasNoTeamPivotTree");
            }
        }

        public ObservableCollection<PivotNode_VM> NodesForMyself { get; set; } = new ObservableCollection<PivotNode_VM>();
        public ObservableCollection<PivotNode_VM> NodesForTeam { get; set; } = new ObservableCollection<PivotNode_VM>();

        bool _showTeamActivities;
        /// <summary>
        /// LoadChildren passes the negation of this flag to PivotBrowseRoute, so false requests the
        /// user's own child nodes. Refresh forces it to false in travel mode.
        /// </summary>
        public bool ShowTeamActivities
        {
            get
            {
                return _showTeamActivities;
            }
            set
            {
                _showTeamActivities = value;
                RaisePropertyChanged("ShowTeamActivities");
            }
        }

        /// <summary>
        /// Root nodes exactly as PivotTopRoute returns them; Refresh writes a grouped StateSummary
        /// into each one.
        /// </summary>
        public PivotNode_ForMobile RawNode_MyActivities { get; set; }
        public PivotNode_ForMobile RawNode_TeamActivities { get; set; }

        /// <summary>
        /// Item1 is the pivot tree id sent to both routes and to every child view model. Once a
        /// reset sets this to null, Refresh or LoadChildren throws a NullReferenceException, which
        /// their catch blocks route to UnhandledViewExceptionEncountered_X.
        /// </summary>
        Tuple2_IntString Selected_pt;

        string _MyActivityCount;
        /// <summary>
        /// Built from the sum of the root's StateCount array; for example, {3, 4, 0} gives "7
        /// activities".
        /// </summary>
        public string MyActivityCount
        {
            get
            {
                return _MyActivityCount;
            }
            set
            {
                _MyActivityCount = value;
                RaisePropertyChanged("MyActivityCount");
            }
        }

        string _TeamActivityCount;
        public string TeamActivityCount
        {
            get
            {
                return _TeamActivityCount;
            }
            set
            {
                _TeamActivityCount = value;
                RaisePropertyChanged("TeamActivityCount");
            }
        }

        public Upload_VM Uploader
        {
            get
            {
                return ((App)App.Current).Uploader;
            }
        }

        public ICommand LoadMyNodesChildrenCommand { get; set; }
        public ICommand LoadTeamNodesChildrenCommand { get; set; }

        /// <summary>
        /// One flag serves both commands. While any expansion is in flight, taps on any node in
        /// either list are dropped rather than queued.
        /// </summary>
        bool _IsLoadingChildrenAlready;

        public PivotTop_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
        {
            this.LoadMyNodesChildrenCommand = new Command<PivotNode_VM>(async (PivotNode_VM node) =>
            {
                if (_IsLoadingChildrenAlready == true) { return; }
                _IsLoadingChildrenAlready = true;

                // The old children disappear before the request starts. If the load returns null,
                // the node stays empty.
                node.Children.Clear();
                var children = await LoadChildren(node);
                if (children != null)
                {
                    foreach (var c in children)
                    {
                        node.Children.Add(c);
                    }
                }
                // The number of rows has changed, so the parent page is asked to measure again.
                this.parentPage_vm.InvalidateMeasureInBackground();

                _IsLoadingChildrenAlready = false;
            });

            // Same steps as the command above. Whether team or own children come back depends on
            // ShowTeamActivities, not on which command fired.
            this.LoadTeamNodesChildrenCommand = new Command<PivotNode_VM>(async (PivotNode_VM node) =>
            {
                if (_IsLoadingChildrenAlready == true) { return; }
                _IsLoadingChildrenAlready = true;

                node.Children.Clear();
                var children = await LoadChildren(node);
                if (children != null)
                {
                    foreach (var c in children)
                    {
                        node.Children.Add(c);
                    }
                }
                this.parentPage_vm.InvalidateMeasureInBackground();

                _IsLoadingChildrenAlready = false;
            });
        }

        /// <summary>
        /// No parent page is passed and no commands are created, so both command properties stay
        /// null.
        /// </summary>
        public PivotTop_VM() : base(null)
        { }

        async Task<List<PivotNode_VM>> LoadChildren(PivotNode_VM parentNode)
        {
            try
            {
                Update_Busy_Status(true, "Loading...");

                // The node's raw ancestor values form the browse path, which is sent in lower
                // case.
                var ancestorIDs = parentNode.n.GetRawValues();
                List<PivotNode_VM> results = new List<PivotNode_VM>();

                App curApp = (App)Application.Current;
                // Arguments are the tree id, the team user's role, the grouped state indexes, the
                // lowered path, own-versus-team, and whether completed activities are included.
                PivotBrowseRoute pbr = new PivotBrowseRoute(curApp.aeParams, Selected_pt.Item1, curApp.telbevexCaptu.team_user.GetRole(), ActivityStateForAppScope.GetGroupedStateIndexes(curApp.GroupedActivityStates), ancestorIDs.ToLower(), !ShowTeamActivities, curApp.ShowCompletedActivities);
                var pivot = await pbr.Go(false, true);
                if (pivot == null)
                {
                    Update_Busy_Status(false);
                    return null;
                }
                // Call info goes to the page before the exception check, so the page also sees
                // failed calls.
                parentPage_vm.PageHasReceivedCallInfo(curApp.pipeAE, pbr.callinfo);
                if (pbr.callinfo.exceptionEncountered)
                {
                    Update_Busy_Status(false);
                    return null;
                }

                foreach (var child in pivot.Children)
                {
                    // Each raw child is linked to its parent's raw node before wrapping. Children
                    // pass false as the last argument, while the roots built in Refresh pass true.
                    child.ParentNode = parentNode.n;
                    results.Add(new PivotNode_VM(curApp, child, Selected_pt.Item1, false));
                }

                return results;
            }
            catch (Exception ex)
            {
                await this.UnhandledViewExceptionEncountered_X(ex);
            }
            finally
            {
                // This clears the busy state on every path, including the early returns, which
                // already cleared it.
                Update_Busy_Status(false);
            }

            return null;
        }

        /// <summary>
        /// Marks the page as loaded in its empty state without any server call. There is no await,
        /// so the method completes synchronously.
        /// </summary>
        public async Task HasNoPivotTree()
        {
            if (IsLoaded == true)
            {
                return;
            }

            HasNoTeamPivotTree = true;

            IsLoaded = true;
            Update_Busy_Status(false);
        }

        public async Task LoadFromPivotTree(Tuple2_IntString selected_pt)
        {
            // Only the first load proceeds. Calling Refresh directly skips this guard.
            if (IsLoaded == true)
            {
                return;
            }

            this.Selected_pt = selected_pt;
            await Refresh();
            return;
        }

        public async Task Refresh()
        {
            App curApp = (App)Application.Current;
            try
            {
                Update_Busy_Status(true, "Loading...");

                int pt_id = Selected_pt.Item1;

                PivotTopRoute ptr = new PivotTopRoute(curApp.aeParams, pt_id, curApp.GetRole(), ActivityStateForAppScope.GetGroupedStateIndexes(curApp.GroupedActivityStates), curApp.ShowCompletedActivities);
                // Item1 is the team root and Item2 fills "my activities". If the tuple is null,
                // the exception is caught below.
                var pivots = await ptr.Go(false, false);
                var pivot_team = pivots.Item1;
                var pivot_manager = pivots.Item2;

                // Each list is cleared even when its root comes back null, so a missing root shows
                // an empty list while its count text keeps the previous value.
                this.NodesForTeam.Clear();
                RawNode_TeamActivities = pivot_team;
                if (RawNode_TeamActivities != null)
                {
                    RawNode_TeamActivities.StateSummary = Telbevex.Base.ViewModels.Pivot.PivotNode_VM.GetGroupedStateCounts(RawNode_TeamActivities.StateCount, curApp.GroupedActivityStates);
                    TeamActivityCount = $"{RawNode_TeamActivities.StateCount.Sum()} activities";
                    if (RawNode_TeamActivities.Children != null)
                    {
                        foreach (var child in RawNode_TeamActivities.Children)
                        {
                            this.NodesForTeam.Add(new PivotNode_VM(curApp, child, pt_id, true));
                        }
                    }
                }

                this.NodesForMyself.Clear();
                RawNode_MyActivities = pivot_manager;
                if (RawNode_MyActivities != null)
                {
                    RawNode_MyActivities.StateSummary = Telbevex.Base.ViewModels.Pivot.PivotNode_VM.GetGroupedStateCounts(RawNode_MyActivities.StateCount, curApp.GroupedActivityStates);
                    MyActivityCount = $"{RawNode_MyActivities.StateCount.Sum()} activities";
                    if (RawNode_MyActivities.Children != null)
                    {
                        foreach (var child in RawNode_MyActivities.Children)
                        {
                            this.NodesForMyself.Add(new PivotNode_VM(curApp, child, pt_id, true));
                        }
                    }
                }

                // Travel mode always ends on the user's own activities.
                if (curApp.IsTravelModeEnabled)
                {
                    this.ShowTeamActivities = false;
                }
            }
            catch (Exception ex)
            {
                await this.UnhandledViewExceptionEncountered_X(ex);
            }
            finally
            {
                // Set even after a failure, so a later LoadFromPivotTree will not retry, although
                // Refresh still can.
                IsLoaded = true;
                Update_Busy_Status(false);
            }
        }



        /// <summary>
        /// Empties both lists, drops both raw roots and the selected tree, so a new
        /// LoadFromPivotTree call is needed before the next Refresh.
        /// </summary>
        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();
            HasNoTeamPivotTree = false;
            if (NodesForMyself != null)
                NodesForMyself.Clear();
            if (NodesForTeam != null)
                NodesForTeam.Clear();
            RawNode_MyActivities = null;
            RawNode_TeamActivities = null;
            Selected_pt = null;
        }
    }
}
