/*
 * Drives travel mode end to end: preparing a team's data while the server runs, working with the
 * server stopped, and ending travel mode once a server is listening again. The app's state is
 * checked through the screen, the travel-mode flag in SecureStorage, the pipeline's ConnMethod and
 * the cached files. OpenTab is the shared step that enters Electrical Crew TM and opens a tab. The
 * second test toggles travel mode from the team list without preparing anything first.
 */
using static Telbevex.Tests.AppSession;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.Server;
using Telbevex.TrafficRouter.Base;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>Travel mode: prepared online, used with the server stopped, ended with the server back.</summary>
    [Collection("app")]
    public class TravelModeTests
    {
        /// <summary>
        /// Waits for the team list, enters Electrical Crew TM, then opens tab and waits up to 30
        /// seconds for shows to appear; it is used both online and offline.
        /// </summary>
        static void OpenTab(string tab, string shows)
        {
            Assert.True(PhoneScreen.WaitFor("Electrical Crew TM", 30000), PhoneScreen.Text);
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text); // the team list's toolbar says Travel mode too
            PhoneScreen.Tap(tab);
            Assert.True(PhoneScreen.WaitFor(shows, 30000), PhoneScreen.Text);
        }

        [Fact]
        public async Task PrepareStartUseOfflineAndEnd()
        {
            await using var app = await AppSession.StartAsync();
            OpenTab("Travel Mode", "This team has never been sync'd for offline use.");
            PhoneScreen.Tap("Prepare for Travel");
            // Preparing downloads the team's data, so it gets the longest wait, 60 seconds.
            Assert.True(PhoneScreen.WaitFor("Success!", 60000), PhoneScreen.Text);
            PhoneScreen.Tap("Ok");
            Assert.True(PhoneScreen.WaitFor("Last sync'd a total of 2 activities"), PhoneScreen.Text);
            Assert.All(new[] { 601, 602, 603 }, id => Assert.Single(Directory.GetFiles(FileSystem.CacheDirectory, $"30_{id}.*"))); // the files of the activities and their asset

            // Offline: the sign-in, the team list, the dashboard and the tree come from the device.
            await app.Server.StopAsync();
            // With the server already stopped, starting travel mode must sign in and list teams
            // from what was prepared.
            PhoneScreen.Tap("Start Travel Mode");
            Assert.True(PhoneScreen.WaitFor("icon Hiking", 30000) && PhoneScreen.WaitFor("Electrical Crew TM", 30000), PhoneScreen.Text);
            // Travel mode is kept as "1" in SecureStorage and the pipeline switches to Offline.
            Assert.Equal("1", await SecureStorage.GetAsync(Module1.SecureStorage_TravelMode));
            var app_ = (App)Application.Current;
            Assert.Equal(PipelineBase.ConnMethods.Offline, app_.pipeTelbevex.ConnMethod);
            Assert.DoesNotContain("Survey Team", PhoneScreen.Text); // a pending membership is not kept for travel
            OpenTab("North Yard", "[ Electrical ]");
            // No Search tab is offered offline.
            Assert.DoesNotContain("[ Search ]", PhoneScreen.Text);
            PhoneScreen.Tap("Electrical");
            Assert.True(PhoneScreen.WaitFor("Replace breaker CB-4"), PhoneScreen.Text);
            Assert.Contains("Inspect transformer T1", PhoneScreen.Text);
            PhoneScreen.Do("link ae://30/301/edit"); // the tree opens no activity: a link does, from the device's copy
            Assert.True(PhoneScreen.WaitFor("Ref: 301", 30000), PhoneScreen.Text);
            NextUntil("Change Log");
            Assert.True(PhoneScreen.WaitFor("Notes from the last visit attached."), PhoneScreen.Text);
            // A submit offline waits in the upload queue.
            NextUntil("Finalise");
            Assert.Contains("[x]  lead.user@telbevex.test", PhoneScreen.Text);
            PhoneScreen.Type("Comments", "Checked while away");
            PhoneScreen.Tap("Submit");
            Assert.True(PhoneScreen.WaitFor("[ icon Cloud_upload ]  1", 10000) && PhoneScreen.WaitFor("My activities", 10000), PhoneScreen.Text);
            Thread.Sleep(6000); // the upload timer's first tick: offline, nothing goes
            // The single queued item stays at Default, not a failed status, since no upload is
            // tried offline.
            Assert.Equal(ChangeSetForMobile.UploadStatuses.Default, Assert.Single(app_.Uploader.Items).ItemStatus);

            // The hiking icon opens the travel mode options; the server back, ending travel mode signs in online.
            PhoneScreen.Tap("grid_TravelMode");
            Assert.True(PhoneScreen.WaitFor("Travel Mode Options"), PhoneScreen.Text);
            PhoneScreen.Tap("Cancel");
            // A new server on the port of app.BaseUrl lets the app reach it at the address it
            // already uses; it is disposed at the end of the test.
            var (server, _) = await ServerHost.StartAsync(port: new Uri(app.BaseUrl).Port);
            await using var restarted = server;
            // Returns to team selection from code, since the options dialog was cancelled.
            UiLoop.Invoke(() => Navigate.TeamSelection());
            OpenTab("Travel Mode", "End Travel Mode");
            PhoneScreen.Tap("End Travel Mode");
            // Ending travel mode signs in online again, which brings back the pending Survey Team
            // membership; the flag turns "0" and ConnMethod API.
            Assert.True(PhoneScreen.WaitFor("Survey Team", 30000), PhoneScreen.Text);
            Assert.DoesNotContain("icon Hiking", PhoneScreen.Text);
            Assert.Equal("0", await SecureStorage.GetAsync(Module1.SecureStorage_TravelMode));
            Assert.Equal(PipelineBase.ConnMethods.API, app_.pipeTelbevex.ConnMethod);
            OpenTab("Browse", "My activities");
            // The queued change set goes to the restarted server, so its Store is the one checked,
            // not app.Server's.
            var store = server.Services.GetRequiredService<Store>();
            Assert.True(Until(() => !PhoneScreen.Text.Contains("Cloud_upload"), 30000), PhoneScreen.Text); // the queued change set is uploaded
            var activity = store.Activities.Single(a => a.Id == 301);
            Assert.Equal(ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL, (ActivityInstance.State)(int)activity.C);
            Assert.Equal("Checked while away", activity.UserDrivenEvents.Last().SystemAtts.Single(a => a.Id == 1121).DataRec.V);
        }

        [Fact]
        public async Task TheTeamListsTravelModeToolSwitchesItAndSignsInAgain()
        {
            await using var app = await AppSession.StartAsync();
            // The first pass switches travel mode on from the team list's Travel mode tool, the
            // second switches it off from the hiking icon's grid_TravelMode.
            foreach (var travel in new[] { true, false })
            {
                PhoneScreen.Tap(travel ? "Travel mode" : "grid_TravelMode");
                Assert.True(PhoneScreen.WaitFor("Travel Mode Options"), PhoneScreen.Text);
                PhoneScreen.Tap("Disabled"); // the switch
                PhoneScreen.Tap("Ok");
                Assert.True(PhoneScreen.WaitFor(travel ? "No available teams" : "Survey Team", 30000), PhoneScreen.Text); // nothing prepared yet
                // The hiking icon and the Offline pipeline go with travel mode on; API and no icon
                // go with it off.
                Assert.Equal(travel, PhoneScreen.Text.Contains("icon Hiking"));
                Assert.Equal(travel ? PipelineBase.ConnMethods.Offline : PipelineBase.ConnMethods.API, ((App)Application.Current).pipeTelbevex.ConnMethod);
            }
        }
    }
}
