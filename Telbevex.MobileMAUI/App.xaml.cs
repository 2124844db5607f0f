/*
 * Holds app-wide state for the MAUI app: pipeline objects, request parameters, the current team
 * user, team options and the travel-mode and completed-activity flags that other code sets and
 * reads. The constructor records the build number, creates the uploader and installs the shell,
 * and OnStart then navigates to the splash screen. IsOffline and IsOnline combine travel mode with
 * live connectivity to choose local or remote data. GetCurrentAdhocs fetches adhoc templates once
 * through a route built from aeParams, so aeParams must be assigned before its first call.
 */
using Telbevex.MobileMAUI.Popups.Upload;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.MobileTelbevex;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Business;
using Telbevex.Base;
using InputKit.Shared.Validations;
using System.Text.Json.Serialization;
using System.Text.Json;
using Telbevex.MSALInterop;

using UraniumUI;
using static Telbevex.Base.TelbevexConstants;
using CommunityToolkit.Maui;

namespace Telbevex.MobileMAUI
{
    public partial class App : Application
    {
        //Props
        //global for all App
        public BasicAEParams aeParams { get; set; }
        public PipelineMobileAE pipeAE { get; set; }
        public PipelineMobileTelbevex pipeTelbevex { get; set; }
        public ClientAssetProjectTeamUser telbevexCaptu { get; set; }


        private TeamOptions _CurrentTeamOptions;
        public TeamOptions CurrentTeamOptions
        {
            get { return _CurrentTeamOptions; }
            set
            {
                _CurrentTeamOptions = value;
            }
        }

        private bool _IsTravelModeEnabled;
        public bool IsTravelModeEnabled
        {
            get { return _IsTravelModeEnabled; }
            set
            {
                _IsTravelModeEnabled = value;
            }
        }

        private bool _ShowCompletedActivities;
        public bool ShowCompletedActivities
        {
            get { return _ShowCompletedActivities; }
            set
            {
                _ShowCompletedActivities = value;
            }
        }


        public List<ActivityStateForAppScope> GroupedActivityStates { get; set; }

        public List<Tuple<string, string, string>> DebugLogs { get; private set; } = new List<Tuple<string, string, string>>();

        public Team teamAE { get; set; }

        public Upload_VM Uploader { get; private set; }

        List<ActivityTemplate> _CurrentAdhocs;

        public string BuildNumber { get; private set; }

        public App()
        {
            GlobalExceptionHandler.UnhandledException += GlobalExceptionHandler_UnhandledException;

            InitializeComponent();
            string appName = AppInfo.Current.Name; // The app name
            string packageName = AppInfo.Current.PackageName;  // com.companyname.appname
            string appVersion = AppInfo.Current.VersionString; // 1.0.0
            string appBuild = AppInfo.Current.BuildString;     // 1
            string appCurrentVersion = VersionTracking.CurrentVersion;     // 1.2.0
            string appCurrentBuild = VersionTracking.CurrentBuild;         // 2

            // BuildNumber comes from VersionTracking's current build rather than AppInfo's build
            // string, which is read but not kept.
            BuildNumber = appCurrentBuild;

            Uploader = new Upload_VM(null, null);

            // The shell is installed here so that it exists before OnStart navigates to the splash
            // screen.
            MainPage = new AppShell();
        }

        /// <summary>
        /// Being async void, any exception from the splash navigation cannot be awaited or caught
        /// by the caller.
        /// </summary>
        protected override async void OnStart()
        {
            await AppWorkflows.Navigate.Splash();
        }

        private void GlobalExceptionHandler_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject;
        }


        /// <summary>
        /// This is TRUE if the user is in Travel mode
        /// This is TRUE if the network connection is broken
        /// Use it to determine if you will pull from the local XML or the remote API
        /// </summary>
        public bool IsOffline
        {
            // Travel mode returns true before connectivity is queried; otherwise, for example,
            // NetworkAccess of ConstrainedInternet makes IsOnline false and so this true.
            get
            {
                if (IsTravelModeEnabled) return true;
                if (!IsOnline()) return true;
                return false;
            }
        }

        /// <summary>
        /// This is TRUE if the network is not broken and the whereabouts are not switched to Travel
        /// </summary>
        public bool IsOnline()
        {
            if (IsTravelModeEnabled) return false;
            // Only full Internet access counts as online; Local, ConstrainedInternet, None and
            // Unknown all yield false.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }
            return false;
        }


        public async Task<List<ActivityTemplate>> GetCurrentAdhocs()
        {
            // The result is cached for the app's lifetime, so later calls skip the route; if Go
            // returns null, the next call fetches again, and calls overlapping the first fetch
            // each start their own.
            if (_CurrentAdhocs == null)
            {
                _CurrentAdhocs = await new AdhocsRoute(aeParams).Go(false, false);
            }
            return _CurrentAdhocs;
        }

        public TelbevexRoles GetRole()
        {
            // A missing team user or missing team_user yields undefined instead of throwing.
            if (telbevexCaptu == null || telbevexCaptu.team_user == null)
            {
                return TelbevexRoles.undefined;
            }
            return telbevexCaptu.team_user.GetRole();
        }
    }
}
