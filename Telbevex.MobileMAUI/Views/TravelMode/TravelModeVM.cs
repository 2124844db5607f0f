/*
 * View model for the travel-mode screen. It loads whether travel mode is on and when the current
 * team was last synced. It switches travel mode on or off by saving a flag in SecureStorage, then
 * sends the app back through the splash page. It also prepares for offline use: it walks the pivot
 * tree, downloads every activity it finds and then the files attached to them, while
 * LocalDbEnabled is on for each pipe. ResetOnMainThread caches the role, grouped state indexes and
 * pivot tree id that the sync steps read later. Progress shows as Step1 to Step8 and StepText, and
 * failures for single activities are collected in Errors.
 */
using Telbevex.Base;
using Telbevex.Base.Business;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.External;
using Telbevex.Base.MobileUser;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.TrafficRouter.MobileTelbevex;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using XObj = Telbevex.Base.External.XObj;
using ActivityStateForAppScope = Telbevex.Base.ActivityStateForAppScope;
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;


namespace Telbevex.MobileMAUI.Views.TravelMode
{
    /// <summary>
    /// Pairs an activity with the error text shown for it; these are the entries of Errors.
    /// </summary>
    public class Tuple2_ActivityInstanceString
    {
        public ActivityInstance Item1 { get; set; }
        public string Item2 { get; set; }
    }

    public class TravelMode_VM : BaseView_VM
    {        
        bool _IsTravelModeEnabled = false;
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, while the step flags and
        /// messages below raise it on every set.
        /// </summary>
        public bool IsTravelModeEnabled
        {
            get { return _IsTravelModeEnabled; }
            set
            {
                if (value != _IsTravelModeEnabled)
                {
                    _IsTravelModeEnabled = value;
                    RaisePropertyChanged(nameof(IsTravelModeEnabled));
                }
            }
        }

        bool _IsOnlineAndHasCAPTU = false;
        /// <summary>
        /// Set by Load. It is true only when the app reports online and telbevexCaptu is present.
        /// </summary>
        public bool IsOnlineAndHasCAPTU
        {
            get { return _IsOnlineAndHasCAPTU; }
            set
            {
                if (value != _IsOnlineAndHasCAPTU)
                {
                    _IsOnlineAndHasCAPTU = value;
                    RaisePropertyChanged(nameof(IsOnlineAndHasCAPTU));
                }
            }
        }

        /// <summary>
        /// Latest sync record for the current project and team; null means no record was found, and
        /// UpdateLastSyncMessage then shows the never-synced note.
        /// </summary>
        private TravelModeMostRecentSync? LastSync { get; set; } = default(TravelModeMostRecentSync);

        string? _LastSyncMessage = null;
        public string? LastSyncMessage
        {
            get { return _LastSyncMessage; }
            set
            {
                _LastSyncMessage = value;
                RaisePropertyChanged(nameof(LastSyncMessage));
            }
        }

        /// <summary>
        /// Created anew at the start of each sync, so it is null until PrepareForTravel has run
        /// once.
        /// </summary>
        public ObservableCollection<Tuple2_ActivityInstanceString>? Errors { get; set; }

        bool _Finished_WithErrors = false;
        public bool Finished_WithErrors
        {
            get { return _Finished_WithErrors; }
            set
            {
                _Finished_WithErrors = value;
                RaisePropertyChanged(nameof(Finished_WithErrors));
            }
        }

        bool _Step1 = false;
        /// <summary>
        /// Step1 to Step8 are set to true in order as the sync moves forward, and ResetProgress
        /// sets them back to false.
        /// </summary>
        public bool Step1
        {
            get { return _Step1; }
            set
            {
                _Step1 = value;
                RaisePropertyChanged(nameof(Step1));
            }
        }
        bool _Step2 = false;
        public bool Step2
        {
            get { return _Step2; }
            set
            {
                _Step2 = value;
                RaisePropertyChanged(nameof(Step2));
            }
        }
        bool _Step3 = false;
        public bool Step3
        {
            get { return _Step3; }
            set
            {
                _Step3 = value;
                RaisePropertyChanged(nameof(Step3));
            }
        }
        bool _Step4 = false;
        public bool Step4
        {
            get { return _Step4; }
            set
            {
                _Step4 = value;
                RaisePropertyChanged(nameof(Step4));
            }
        }
        bool _Step5 = false;
        public bool Step5
        {
            get { return _Step5; }
            set
            {
                _Step5 = value;
                RaisePropertyChanged(nameof(Step5));
            }
        }
        bool _Step6 = false;
        public bool Step6
        {
            get { return _Step6; }
            set
            {
                _Step6 = value;
                RaisePropertyChanged(nameof(Step6));
            }
        }
        bool _Step7 = false;
        public bool Step7
        {
            get { return _Step7; }
            set
            {
                _Step7 = value;
                RaisePropertyChanged(nameof(Step7));
            }
        }
        bool _Step8 = false;
        public bool Step8
        {
            get { return _Step8; }
            set
            {
                _Step8 = value;
                RaisePropertyChanged(nameof(Step8));
            }
        }

        string _StepText = "";
        public string StepText
        {
            get { return _StepText; }
            set
            {
                _StepText = value;
                RaisePropertyChanged(nameof(StepText));
            }
        }

        /// <summary>
        /// The tree walk and the activity download stop early when this is true; ResetOnMainThread
        /// sets it back to false.
        /// </summary>
        bool _cancelled = false;
        /// <summary>
        /// Cached by ResetOnMainThread and passed to every pivot and activity route, so a sync
        /// relies on a reset having run before it.
        /// </summary>
        List<int>? groupedStateIndexes;
        /// <summary>
        /// Activities collected by the tree walk, in the order they were visited; Step3 downloads
        /// each one.
        /// </summary>
        List<ActivityInstance> ais = new List<ActivityInstance>();
        /// <summary>
        /// Blob lists built while activities are checked, one for AE attachments and one for
        /// external reference files; each holds at most one entry per id.
        /// </summary>
        List<BlobFile> ae_blobs_toLoad = new List<BlobFile>();
        List<XObj> external_blobs_toLoad = new List<XObj>();
        int pt_id = 0;
        /// <summary>
        /// Passed to PivotBrowseRoute so the browse covers only this user.
        /// </summary>
        const bool restrictToJustThisUser = true;
        TelbevexConstants.TelbevexRoles userRole;

        public TravelMode_VM(Pages.BasePage_VM parentPage_vm) : base(parentPage_vm)
        {            

        }
        public TravelMode_VM() : base(null)
        {            
            
        }


        /// <summary>
        /// The reset runs at once when already on the main thread; otherwise it is only queued to
        /// the main thread.
        /// </summary>
        public async Task Load()
        {
            if (MainThread.IsMainThread)
                ResetOnMainThread();
            else
                MainThread.BeginInvokeOnMainThread(ResetOnMainThread);

            App app = Application.Current as App;
            Update_Busy_Status(true, "Loading...");
            try
            {
                this.IsOnlineAndHasCAPTU = app.IsOnline() && app.telbevexCaptu != null ? true : false;
                if (app.telbevexCaptu != null)
                {
                    // Reads the newest sync record for the current project and team. This is
                    // skipped when telbevexCaptu is null, so LastSync keeps its previous value.
                    var lastSync = await new TravelModeRoutes(app.pipeTelbevex, app.telbevexCaptu.project.id, app.telbevexCaptu.team.id).GetLastRecordAsync();
                    this.LastSync = lastSync;
                }
                UpdateLastSyncMessage();
                // Only the stored string "1" turns the toggle on; a missing key or "0" leaves it
                // false, as the reset set it.
                var sist = await SecureStorage.GetAsync("TravelMode");
                if (sist != null && sist == "1")
                    this.IsTravelModeEnabled = true;
            }
            finally
            {
                // The busy state is cleared even when one of the calls above throws.
                Update_Busy_Status(false);
            }
        }
        /// <summary>
        /// The record's ticks become a DateTime. For example, a record with 10 activities reads
        /// "Last sync'd a total of 10 activities on" followed by the long date and the short time.
        /// </summary>
        private void UpdateLastSyncMessage()
        {
            if (this.LastSync != null)
            {
                var dt = new DateTime(this.LastSync.ticks);
                this.LastSyncMessage = $"Last sync'd a total of {this.LastSync.number_of_activities} activities on {dt.ToLongDateString()} at {dt.ToShortTimeString()}.";
            } else
            {
                this.LastSyncMessage = "Note: This team has never been sync'd for offline use.";
            }
        }
        /// <summary>
        /// Resets, then calls Load, which resets again before reloading.
        /// </summary>
        public async Task Refresh()
        {            
            if (MainThread.IsMainThread)
                ResetOnMainThread();
            else
                MainThread.BeginInvokeOnMainThread(ResetOnMainThread);
            await Load();
        }


        /// <summary>
        /// Sets bound properties, which is why every caller runs it on the main thread. The "..."
        /// busy status set here stays until Load clears it.
        /// </summary>
        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();

            ResetProgress();

            this.IsVisible = true;
            Update_Busy_Status(true, "...");
            this.IsTravelModeEnabled = false;
            
            ais.Clear();
            ae_blobs_toLoad.Clear();
            external_blobs_toLoad.Clear();
            _cancelled = false;

            App app = Application.Current as App;
            //fill in some variables we'll need later
            groupedStateIndexes = ActivityStateForAppScope.GetGroupedStateIndexes(app.GroupedActivityStates);
            userRole = app.GetRole();

            this.pt_id = 0;
            // Uses the id of the first pivot tree of the current team options; pt_id stays 0 when
            // there are no options or no trees.
            if (app.CurrentTeamOptions != null && app.CurrentTeamOptions.PivotTrees != null && app.CurrentTeamOptions.PivotTrees.Count > 0)
            {
                this.pt_id = app.CurrentTeamOptions.PivotTrees[0].Item1;
            }
        }

        /// <summary>
        /// Clears only the collected lists and the progress display; _cancelled and the cached
        /// role, indexes and tree id are left as they are.
        /// </summary>
        private void ResetProgress()
        {
            ais.Clear();
            ae_blobs_toLoad.Clear();
            external_blobs_toLoad.Clear();

            Finished_WithErrors = false;
            Step1 = false;
            Step2 = false;
            Step3 = false;
            Step4 = false;
            Step5 = false;
            Step6 = false;
            Step7 = false;
            Step8 = false;
            StepText = "";
        }


        public async Task StartTravelMode()
        {
            await ChangeTravelMode(travelModeEnabled: true);
        }
        public async Task EndTravelMode()
        {
            await ChangeTravelMode(travelModeEnabled: false);
        }
        /// <summary>
        /// Saves "1" or "0", the values Load reads back. Then it resets the parent page and
        /// navigates to the splash page. Any exception is only logged, so callers never see a
        /// failure.
        /// </summary>
        private async Task ChangeTravelMode(bool travelModeEnabled)
        {
            try
            {
                var app = Application.Current as App;
                app.IsTravelModeEnabled = travelModeEnabled;
                await SecureStorage.SetAsync("TravelMode", app.IsTravelModeEnabled ? "1" : "0");
                Log($"a.IsTravelModeEnabled set to {app.IsTravelModeEnabled}.");

                if (MainThread.IsMainThread)
                    parentPage_vm.ResetOnMainThread();
                else
                    MainThread.BeginInvokeOnMainThread(parentPage_vm.ResetOnMainThread);
                //return to Splash Page -> home page
                await Navigate.Splash();
            }
            catch (Exception ex)
            {
                Log("TravelMode_VM.SaveToDeviceAsync: " + ex.Message);
            }
        }

        /// <summary>
        /// An exception from any step marks the run and the parent page as failed and shows its
        /// message. Errors for single activities are caught inside the download step and go into
        /// Errors instead, so the success popup still appears after them.
        /// </summary>
        public async Task PrepareForTravel()
        {
            Update_Busy_Status(true, "Preparing for Travel...");
            try
            {
                ResetProgress();
                await Step1_StartSync();               
                await OpenPopup.Success(parentPage_vm);
            }
            catch (Exception ex)
            {
                Finished_WithErrors = true;
                parentPage_vm.ErrorEncountered = true;
                parentPage_vm.ErrorMessage = ex.Message;
            }
            Update_Busy_Status(false);
        }

        /// <summary>
        /// LocalDbEnabled is switched on for each pipe only while that pipe's block runs, and the
        /// finally restores false even on failure. If a pipe already has it on, its block is
        /// skipped; for pipeAE that skips every step after the first, and Step2 to Step8 stay
        /// false.
        /// </summary>
        private async Task Step1_StartSync()
        {
            App app = Application.Current as App;
            Errors = new ObservableCollection<Tuple2_ActivityInstanceString>();
            Update_Busy_Status(true, "Preparing for Travel...");

            // Step 1 - Get Telbevex Data
            if (!app.pipeTelbevex.LocalDbEnabled)
            {
                app.pipeTelbevex.LocalDbEnabled = true;
                try
                {
                StepText = $"Getting project selection...";
                var project = new ProjectSelectionRoute(app.pipeTelbevex);
                await project.Go(false);
                Log(project.callinfo);
                }
                finally
                {
                app.pipeTelbevex.LocalDbEnabled = false;
                }
            }
            // Set even when the project selection block was skipped.
            Step1 = true;



            //Step 2 - Get TeamOptions
            if (!app.pipeAE.LocalDbEnabled)
            {
                app.pipeAE.LocalDbEnabled = true;
                try
                {
            
                StepText = $"Storing team options...";
                var team_options = new TeamOptionsRoute(app.aeParams, "", "");
                // Saves the fresh options on the app. pt_id was already taken from the options
                // that were current when ResetOnMainThread ran.
                app.CurrentTeamOptions = await team_options.Go(false, false);
                Log(team_options.callinfo);
                Step2 = true;
            
                //Step 3 - Get adhocs
                StepText = $"Updating adhocs...";
                var adhocsRoute = new AdhocsRoute(app.aeParams);
                var adhocs = await adhocsRoute.Go(false, false);
                Log(adhocsRoute.callinfo);
                Step3 = true;
            
                StepText = $"Iterating down the pivot tree...";
                var pt = new PivotTopRoute(app.aeParams, pt_id, userRole, groupedStateIndexes, false);
                var ptnodes = await pt.Go(false, false);
                Log(pt.callinfo);
                Step4 = true;

                // The pivot route returns a pair whose Item2 is the top node of the tree.
                var top_node = ptnodes.Item2;
                // Without a top node, the walk and the activity download are skipped and Step5 and
                // Step6 stay false. Attachments are still handled (none are found, since no
                // activity was checked) and the sync record is still written.
                if (top_node != null)
                {
                    await Step2_IterateNode(top_node);
                    Step5 = true;

                    if (ais.Count > 0)
                    {
                        StepText = $"Downloading {ais.Count} activities...";
                        await Step3_DownloadActivities();
                    }

                    Step6 = true;
                }

                StepText = $"Downloading file attachments...";
                await Step4_GetBlobs();
                Step7 = true;

                StepText = $"Finishing up...";
                // The activity count is the number queued for download, which includes activities
                // whose download failed.
                await Step5_WriteLastSyncRecord(adhocs?.Count, ais.Count, ae_blobs_toLoad?.Count, external_blobs_toLoad?.Count);
                Step8 = true;
                }
                finally
                {
                app.pipeAE.LocalDbEnabled = false;
                }
            }

            

        }

        /// <summary>
        /// Walks the tree depth first. Activity children go into ais. Every other child gets a path
        /// made of its ancestors' D values joined by Delim1 (for example "A" and then "A", Delim1,
        /// "B"). Its full node is then fetched with that path and walked in turn.
        /// </summary>
        private async Task Step2_IterateNode(PivotNode_ForMobile parentNode)
        {

            if (parentNode.Children == null) return; 

            //iterate over all other nodes
            foreach (var childNode in parentNode.Children)
            {
                if (_cancelled) return;

                int nodes_read = 0;
                if (childNode.Obj is ActivityInstance ai)
                {
                    ais.Add(ai);
                    nodes_read++;
                }
                else
                {
                    // The top node has no ParentHierarchy, so its direct children start the path
                    // with their own D alone.
                    if (parentNode.ParentHierarchy == null) childNode.ParentHierarchy = childNode.Obj.D;
                    else childNode.ParentHierarchy = parentNode.ParentHierarchy + TelbevexConstants.Delim1 + childNode.Obj.D;

                    var app = Application.Current as App;
                    var pbr = new PivotBrowseRoute(app.aeParams, pt_id, userRole, groupedStateIndexes, childNode.ParentHierarchy, restrictToJustThisUser, false);
                    
                    var fullChildNode = await pbr.Go(false, false);                
                    // The fetched node does not carry the path, so it is copied over before the
                    // recursion builds its children's paths from it.
                    fullChildNode.ParentHierarchy = childNode.ParentHierarchy;
                    Log(pbr.callinfo);
                    await Step2_IterateNode(fullChildNode);
                }
            }
        }

        /// <summary>
        /// Loads each collected activity in turn. A failure adds the activity and its message to
        /// Errors, and the loop goes on with the next activity, so one bad activity does not stop
        /// the sync. The counter shows, for example, "Downloaded 3 / 10 activities".
        /// </summary>
        private async Task Step3_DownloadActivities()
        {
            if (this.ais.Count <= 0) return;

            App app = Application.Current as App;
            ActivityFullyLoaded? aflFinal = null;
            int index = 0;
            this.IsBusy_Caption = "Downloading activities...";

            foreach (var ai in this.ais)
            {
                try
                {
                    // The cancel check is inside the try, and it returns at once, without counting
                    // the current activity.
                    if (_cancelled) return;
                    var post = new ActivityLoadRoute(app.aeParams, this.userRole, ai.id);
                    aflFinal = await post.Go(false, false);
                    Log(post.callinfo);
                    await Step3_DownloadActivities_CheckBlobsOnActivity(aflFinal);
                } catch (Exception ex)
                {
                    Errors.Add(new Tuple2_ActivityInstanceString{Item1 = ai, Item2 = "Error getting activity "+ai.D +". "+ ex.Message});
                }
                index++;
                StepText = $"Downloaded {index} / {this.ais.Count} activities";
            }

        }
        /// <summary>
        /// Collects attachment ids from three places: file attributes on the activity, files on
        /// user-driven events, and reference files on the SimWrapper. The first two go into the AE
        /// list and the third into the external list. Each is added only if its id is not already
        /// listed, checked by a linear search.
        /// </summary>
        private async Task Step3_DownloadActivities_CheckBlobsOnActivity(ActivityFullyLoaded? afl)
        {
            App app = Application.Current as App;
            if (afl.Activity != null && afl.Activity.InstanceAtts != null)
            {
                foreach (var da in afl.Activity.InstanceAtts)
                {
                    switch (da.C)
                    {
                        case DataAtt.DataTypes.data_file_blob:
                        case DataAtt.DataTypes.name_file_blob:                            
                            // Only values stored as a boxed long count as blob ids; any other
                            // value type is ignored.
                            if (da.DataRec != null && da.DataRec.v != null && da.DataRec.v is long)
                            {
                                // Unboxes the long, then narrows it to int to match the ids of
                                // BlobFile.
                                var bf_id = (int)(long)da.DataRec.v;
                                //verify not already downloaded
                                var blob = ae_blobs_toLoad.FirstOrDefault(b => b.id == bf_id);
                                if (blob == null)
                                    ae_blobs_toLoad.Add(new BlobFile { id = bf_id });
                            }
                            break;
                    }
                }
            }

            //check user events refFiles (AE)
            if (afl.Activity != null && afl.Activity.UserDrivenEvents != null)
            {
                foreach (var ude in afl.Activity.UserDrivenEvents)
                {
                    if (ude.Files != null)
                    {
                        foreach (var file in ude.Files)
                        {
                            var blob = ae_blobs_toLoad.FirstOrDefault(b => b.id == file.id);
                            if (blob == null)
                                ae_blobs_toLoad.Add(file);
                        }
                    }
                }
            }
            
            //check workstep refFiles (Telbevex)
            if (afl.SimWrapper != null && afl.SimWrapper.RefFiles != null)
            {
                foreach (var file in afl.SimWrapper.RefFiles)
                {
                    var blob = external_blobs_toLoad.FirstOrDefault(b => b.id == file.id);
                    if (blob == null)
                        external_blobs_toLoad.Add(file);
                }
            }


        } 
        /// <summary>
        /// Downloads files one at a time, AE files first and then external ones. Each file is set
        /// up with InitAsync before the check, so files that already exist on the device are not
        /// downloaded again.
        /// </summary>
        private async Task Step4_GetBlobs()
        {
            //get all blobs from AE
            foreach (var blob in ae_blobs_toLoad)
            {
                FileAttachment_VM fvm = new FileAttachment_VM(parentPage_vm, blob);
                await fvm.InitAsync();
                if (fvm._fileExistsLocally == false)
                    await fvm.DownloadInBackground();
            }

            //get all blobs from Telbevex
            foreach (var refFile in external_blobs_toLoad)
            {
                FileAttachment_VM fvm = new FileAttachment_VM(parentPage_vm, refFile);
                await fvm.InitAsync();
                if (fvm._fileExistsLocally == false)
                    await fvm.DownloadInBackground();
            }
        }
        /// <summary>
        /// Writes a record with the activity count and a summary such as "Adhocs: 4, Attachments:
        /// 12, External Files: 3". It then reads the newest record back to refresh LastSync and its
        /// message. It reads telbevexCaptu without a null check.
        /// </summary>
        private async Task Step5_WriteLastSyncRecord(int? adhocs_count, int ai_count, int? ae_blobs_Count, int? external_blobs_Count)
        {
            App app = Application.Current as App;
            var t = new TravelModeRoutes(app.pipeTelbevex, app.telbevexCaptu.project.id, app.telbevexCaptu.team.id);
            await t.InsertNewRecord(ai_count, $"Adhocs: {adhocs_count}, Attachments: {ae_blobs_Count}, External Files: {external_blobs_Count}");
            var newest = await t.GetLastRecordAsync();
            this.LastSync = newest;
            UpdateLastSyncMessage();
        }



    }
}
