/*
 * Runs the steps between picking a project team and showing the dashboard, filling the shared App
 * object on the way. The chosen team record goes on the App first. Project access is confirmed,
 * and its result goes into the new AE pipeline. The pipeline's local database is opened for that
 * team, then the user signs in when online, or the local database is used when offline. Team
 * options are loaded, and from them the team's AE id and the role's activity states. Last, the
 * uploader is switched to the new pipeline and the app navigates to the dashboard. Each step first
 * records a stage label, which the error alert shows if that step throws.
 */
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using static Telbevex.Base.TelbevexConstants;
using Telbevex.MobileMAUI.Popups;
using Telbevex.TrafficRouter.Base;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.TrafficRouter.MobileTelbevex;
using Microsoft.Maui.Storage;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace Telbevex.MobileMAUI.AppWorkflows
{
    public static class OpenDashboard
    {
        /// <summary>
        /// After selecting a project team route here - prepares the pipelines and aeParams, then navigates to the user dashboard!
        /// </summary>
        public static async Task FromTeamSelection(Pages.BasePage_VM callingPage, ClientAssetProjectTeamUser captu)
        {
            // Holds the label of the step in progress; the catch block puts it in the error alert.
            // Some stages only set this label and do not update the busy text.
            var stage = "a";
            try
            {
                var app = (App)App.Current;
                app.telbevexCaptu = captu;

                var deviceInfo = GetDeviceInfo();
                var appInfo = GetAppInfo();

                // stage - access confirmation
                stage = "Access confirmation, 1/2...";
                callingPage.Update_Busy_Status(true, stage);

                // The result of this call is passed into the AE pipeline constructor below, so it
                // must finish first.
                var accessConfirmed = await ProjectAccess.Go(app.pipeTelbevex, app.telbevexCaptu.project.id, app.telbevexCaptu.team.id, deviceInfo, appInfo);

                // init pipeAE
                stage = "Establishing connection to AE API...";
                callingPage.Update_Busy_Status(true, stage);

                app.pipeAE = new PipelineMobileAE(app.pipeTelbevex.AuthMethod, app.pipeTelbevex.ConnMethod, app.pipeTelbevex.currentUser, app.pipeTelbevex.appMajor, app.pipeTelbevex.appMinor, accessConfirmed, FileSystem.AppDataDirectory);
                app.pipeAE.MSALpreviousSignInName = app.pipeTelbevex.MSALpreviousSignInName;

                stage = "Initialising local database...";
                callingPage.Update_Busy_Status(true, stage);

                // The local database is opened with the team record before any sign-in or team
                // loading uses the pipeline.
                await app.pipeAE.SQLite_Init2_WithCAPTUContext(app.telbevexCaptu);

                if (app.IsOnline())
                {
                    stage = "Authenticating...";
                    callingPage.Update_Busy_Status(true, stage);

                    var context = Platform.CurrentActivity;

                    var auth = new MauiAuth(MSALInterop.Auth.AppContext.mobileApp, Microsoft.Maui.Storage.FileSystem.AppDataDirectory, false, context);
                    await app.pipeAE.Step1to4_SignIn(auth);
                }
                else
                {
                    // Without a network the pipeline is switched to its local database instead of
                    // signing in.
                    app.pipeAE.LocalDbEnabled = true; // offline move
                }

                stage = "Loading team...";
                callingPage.Update_Busy_Status(true, stage);

                // Needs both the pipeline and the team record, so it comes after sign-in or the
                // offline switch.
                app.aeParams = new BasicAEParams(app.pipeAE, app.telbevexCaptu.project.id, app.telbevexCaptu.team.id);

                stage = "Loading team - stage 2...";

                TeamOptionsRoute tr = new TeamOptionsRoute(app.aeParams, deviceInfo, appInfo);
                app.CurrentTeamOptions = await tr.Go(false, false);

                callingPage.PageHasReceivedCallInfo(app.pipeAE, tr.callinfo);

                // Offline, a team with no AE data cannot be opened. The user is told and sent back
                // to team selection, and the dashboard is never reached.
                if (callingPage.IsOffline== true &&  app.CurrentTeamOptions.teamAE == null)
                {
                    await callingPage.DisplayAlert("Team Not Sync'd", "This team has not been prepared for Travel Mode.", "Ok");

                    await Navigate.TeamSelection();
                    return;
                }

                stage = "Loading team - stage 4...";

                // Stores the AE team id on the selected team record, but only when AE data came
                // back.
                if (app.CurrentTeamOptions.teamAE != null)
                    app.telbevexCaptu.team.E = app.CurrentTeamOptions.teamAE.id;
                app.teamAE = app.CurrentTeamOptions.teamAE;

                stage = "Loading team - stage 5...";
                if (app.teamAE != null)
                {
                    // Roles not listed here leave GroupedActivityStates as it was.
                    switch (app.telbevexCaptu.team_user.GetRole())
                    {
                        case TelbevexRoles.Test_Manager:
                            {
                                app.GroupedActivityStates = ActivityStateForAppScope.GetStates_TM_AE(app.teamAE);
                                break;
                            }

                        case TelbevexRoles.Administrator:
                        case TelbevexRoles.Test_Planner:
                        case TelbevexRoles.Team_Leader:
                            {
                                app.GroupedActivityStates = ActivityStateForAppScope.GetStates_TL_AE(app.teamAE, app.telbevexCaptu.project, false);
                                break;
                            }
                    }
                }

                stage = "Switching uploader context...";
                // Binds the uploader to the new pipeline; Navigate.Splash and
                // Navigate.TeamSelection release it with LeaveContext.
                await app.Uploader!.LoadContext(app.pipeAE);

                stage = "Updating parent page...";
                callingPage.PageHasReceivedCallInfo(app.pipeAE, tr.callinfo);

                stage = "Loading UI...";
                callingPage.Update_Busy_Status(true, stage);

                await Navigate.Dashboard();
            }
            catch (Pages.HandledExceptionFromCallInfo EX) { }
            catch (Exception ex)
            {
                await callingPage.DisplayAlert("Error Loading User Dashboard", $"Error during '{stage}'{Environment.NewLine}{ex.Message}", "Ok");
            }
        }

        /// <summary>
        /// The three booleans are written without labels, in this order: first launch ever, first
        /// launch of this version, first launch of this build.
        /// </summary>
        public static string GetAppInfo()
        {
            var isFirstLaunch = VersionTracking.IsFirstLaunchEver;
            var isFirstLaunchCurrentBuild = VersionTracking.IsFirstLaunchForCurrentBuild;
            var isFirstLaunchCurrentVersion = VersionTracking.IsFirstLaunchForCurrentVersion;
            var currentVersion = VersionTracking.CurrentVersion;
            var currentBuild = VersionTracking.CurrentBuild;

            return $"AE App Version: {currentVersion}; Build: {currentBuild}; {isFirstLaunch}; {isFirstLaunchCurrentVersion}; {isFirstLaunchCurrentBuild};";
        }

        public static string GetDeviceInfo()
        {
            return $"Name: {DeviceInfo.Name}; Type: {DeviceInfo.DeviceType.ToString()}; Model: {DeviceInfo.Model}; Manufacturer: {DeviceInfo.Manufacturer}; Platform: {DeviceInfo.Platform}; Version: {DeviceInfo.Version}";
        }
    }
}
