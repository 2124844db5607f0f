using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.SubmitActivity;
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
        static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 1500 && !done(); i++) Thread.Sleep(20);
            return done();
        }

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
            Assert.True(PhoneScreen.WaitFor("Success!", 60000), PhoneScreen.Text);
            PhoneScreen.Tap("Ok");
            Assert.True(PhoneScreen.WaitFor("Last sync'd a total of 2 activities"), PhoneScreen.Text);
            Assert.Equal(3, Directory.GetFiles(FileSystem.CacheDirectory, "30_60?.*").Length); // the activities' files

            // Offline: the sign-in, the team list, the dashboard and the tree come from the device.
            await app.Server.StopAsync();
            PhoneScreen.Tap("Start Travel Mode");
            Assert.True(PhoneScreen.WaitFor("icon Hiking", 30000) && PhoneScreen.WaitFor("Electrical Crew TM", 30000), PhoneScreen.Text);
            Assert.Equal("1", await SecureStorage.GetAsync(Module1.SecureStorage_TravelMode));
            var app_ = (App)Application.Current;
            Assert.Equal(PipelineBase.ConnMethods.Offline, app_.pipeTelbevex.ConnMethod);
            Assert.DoesNotContain("Survey Team", PhoneScreen.Text); // a pending membership is not kept for travel
            OpenTab("North Yard", "[ Electrical ]");
            Assert.DoesNotContain("[ Search ]", PhoneScreen.Text);
            PhoneScreen.Tap("Electrical");
            Assert.True(PhoneScreen.WaitFor("Replace breaker CB-4"), PhoneScreen.Text);
            Assert.Contains("Inspect transformer T1", PhoneScreen.Text);
            UiLoop.Invoke(() => Navigate.ActivityDetails(301));
            Assert.True(PhoneScreen.WaitFor("Ref: 301", 30000), PhoneScreen.Text);
            Assert.Contains("Inspect transformer T1", PhoneScreen.Text);
            // A change set saved offline waits in the upload queue.
            ActivityDetails2_VM page = null;
            UiLoop.Invoke(() => page = (ActivityDetails2_VM)Shell.Current.CurrentPage.BindingContext);
            UiLoop.Invoke(() => page.SaveChangeSet(new DestinationStatus_MAUI { destState = ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL }));
            Assert.True(WaitUntil(() => app_.Uploader.Items.Count == 1), PhoneScreen.Text);
            Thread.Sleep(6000); // the upload timer's first tick: offline, nothing goes
            Assert.Equal(ChangeSetForMobile.UploadStatuses.Default, Assert.Single(app_.Uploader.Items).ItemStatus);

            // The hiking icon opens the travel mode options; the server back, ending travel mode signs in online.
            PhoneScreen.Tap("grid_TravelMode");
            Assert.True(PhoneScreen.WaitFor("Travel Mode Options"), PhoneScreen.Text);
            PhoneScreen.Tap("Cancel");
            var (server, _) = await ServerHost.StartAsync(port: new Uri(app.BaseUrl).Port);
            await using var restarted = server;
            UiLoop.Invoke(() => Navigate.TeamSelection());
            OpenTab("Travel Mode", "End Travel Mode");
            PhoneScreen.Tap("End Travel Mode");
            Assert.True(PhoneScreen.WaitFor("Survey Team", 30000), PhoneScreen.Text);
            Assert.DoesNotContain("icon Hiking", PhoneScreen.Text);
            Assert.Equal("0", await SecureStorage.GetAsync(Module1.SecureStorage_TravelMode));
            Assert.Equal(PipelineBase.ConnMethods.API, app_.pipeTelbevex.ConnMethod);
            OpenTab("Browse", "My activities");
            var store = server.Services.GetRequiredService<Store>();
            Assert.True(WaitUntil(() => (int?)store.Activities.Single(a => a.Id == 301).C == (int)ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL), "the queued change set is uploaded");
        }

        [Fact]
        public async Task TheTeamListsTravelModeToolSwitchesItAndSignsInAgain()
        {
            await using var app = await AppSession.StartAsync();
            foreach (var travel in new[] { true, false })
            {
                PhoneScreen.Tap(travel ? "Travel mode" : "grid_TravelMode");
                Assert.True(PhoneScreen.WaitFor("Travel Mode Options"), PhoneScreen.Text);
                PhoneScreen.Tap("Disabled"); // the switch
                PhoneScreen.Tap("Ok");
                Assert.True(PhoneScreen.WaitFor(travel ? "No available teams" : "Survey Team", 30000), PhoneScreen.Text); // nothing prepared yet
                Assert.Equal(travel, PhoneScreen.Text.Contains("icon Hiking"));
                Assert.Equal(travel ? PipelineBase.ConnMethods.Offline : PipelineBase.ConnMethods.API, ((App)Application.Current).pipeTelbevex.ConnMethod);
            }
        }
    }
}
