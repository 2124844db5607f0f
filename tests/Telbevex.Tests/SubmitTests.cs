/*
 * Drives the mobile app through PhoneScreen against a server that AppSession.StartAsync starts for
 * each test, and checks how the Finalise tab's submit actions reach that server. Each test signs
 * into Electrical Crew TM and opens activity 301. The first submits the activity and follows the
 * change set through the upload queue, the server's Store and the local change-set table. The
 * second builds the submit view model once per role, and the third stops the server to see a
 * failed upload kept. The shared "app" collection keeps these tests from running in parallel with
 * the other classes in it.
 */
using static Telbevex.Tests.AppSession;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.MobileMAUI;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.SubmitActivity;
using Telbevex.Server;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The activity page's Finalise tab: the change set goes to the upload queue, the queue uploads it to the server.</summary>
    [Collection("app")]
    public class SubmitTests
    {
        [Fact]
        public async Task FinalisingUploadsTheChangeSet_AndTheActivityOpensInItsNewState()
        {
            await using var app = await AppSession.StartAsync();
            // Taken before submitting; the later assertions read this same activity object, so
            // they rely on the upload updating it in place.
            var activity = app.Server.Services.GetRequiredService<Store>().Activities.Single(a => a.Id == 301);
            PhoneScreen.Tap("Electrical Crew TM");
            // The 30-second wait covers loading the team; the Raise toolbar button shows that the
            // team's page is up.
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            OpenActivity(301);
            NextUntil("...");
            // Area is typed on the tab reached by "...", before moving on to Finalise.
            PhoneScreen.Type("Area", "South Yard");
            NextUntil("Finalise");
            // The Finalise tab is expected to show this account already ticked.
            Assert.Contains("[x]  lead.user@telbevex.test", PhoneScreen.Text);
            PhoneScreen.Type("Comments", "Oil topped up");
            PhoneScreen.Tap("Submit");
            // A badge counting 1 shows the change set entered the upload queue before the page
            // returns to My activities.
            Assert.True(PhoneScreen.WaitFor("[ icon Cloud_upload ]  1", 10000), PhoneScreen.Text);
            Assert.True(PhoneScreen.WaitFor("My activities", 10000), PhoneScreen.Text);

            // The badge vanishing means the queue emptied, so the upload has finished and the
            // server-side checks below are meaningful.
            Assert.True(Until(() => !PhoneScreen.Text.Contains("Cloud_upload")), PhoneScreen.Text);
            // C holds the activity's state as a number, cast through int to compare with the enum;
            // the submit moves it to TM_DoneAndAwaitingCheckBy_TL.
            Assert.Equal(ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL, (ActivityInstance.State)(int)activity.C);
            // The typed Area value is expected in instance attribute 2001, and the comment in
            // system attribute 1121 of the newest user-driven event.
            Assert.Equal("South Yard", activity.InstanceAtts.Single(a => a.Id == 2001).DataRec.V);
            Assert.Equal("Oil topped up", activity.UserDrivenEvents.Last().SystemAtts.Single(a => a.Id == 1121).DataRec.V);
            // After a successful upload no change set remains in the phone's SQLite change-set
            // table.
            Assert.Equal(0, await ChangeSetFunctions.GetTableCount(App().pipeAE.db2.db));

            PhoneScreen.Tap("pageButton_Menu");
            PhoneScreen.Tap("Upload history");
            Assert.True(PhoneScreen.WaitFor("Upload history"), PhoneScreen.Text);
            // Carriage returns are stripped so the expected line break matches on any platform.
            Assert.Contains("Inspect transformer T1\n  Call was successful", PhoneScreen.Text.Replace("\r", ""));
            PhoneScreen.Tap("Close");

            OpenActivity(301);
            Assert.Contains("Awaiting Checking", PhoneScreen.Text);
            NextUntil("...");
            Assert.Contains("* Area\n      South Yard", PhoneScreen.Text.Replace("\r", "")); // read only now
            // Any error the screen recorded during the run fails the test.
            Assert.Empty(PhoneScreen.Errors);
        }

        [Fact]
        public async Task EachRoleIsOfferedItsDestinationStates()
        {
            await using var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            OpenActivity(301);
            UiLoop.Invoke(() =>
            {
                // Offered changes the role on the app's current team_user, builds a fresh
                // SubmitActivity_VM over the open page, and reports whether it is visible plus
                // each action's label and destination state as an int.
                var team_user = ((App)Application.Current).telbevexCaptu.team_user;
                (bool, string) Offered(Rel_Parent_User.enRole role)
                {
                    team_user.rtC = role;
                    var vm = new SubmitActivity_VM(Page());
                    vm.Init(null);
                    return (vm.IsVisible, string.Join(", ", vm.SubmitActions.Select(s => $"{s.h1} {(int)s.destState}")));
                }
                // Edit gets three actions and EditAndApproveAndConfigure gets eight, two of them
                // labelled Reject with different states; EditAndApprove and ViewOnly get a hidden
                // view with none.
                Assert.Equal((true, "Save 0, Flag 4, Submit 3"), Offered(Rel_Parent_User.enRole.Edit));
                Assert.Equal((true, "Assign 2, Save 0, Flag 4, Reject 9, Submit 3, Approve 6, Reject 5, Escalate 5"), Offered(Rel_Parent_User.enRole.EditAndApproveAndConfigure));
                Assert.Equal((false, ""), Offered(Rel_Parent_User.enRole.EditAndApprove));
                Assert.Equal((false, ""), Offered(Rel_Parent_User.enRole.ViewOnly));
                // The last role tried was ViewOnly, so team_user is left with Edit afterwards.
                team_user.rtC = Rel_Parent_User.enRole.Edit;
            });
        }

        [Fact]
        public async Task AnUploadThatFails_StaysInTheQueueAndInTheDatabase()
        {
            await using var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            OpenActivity(301);
            NextUntil("Finalise");
            // Stopping the server before tapping Flag makes the upload of that change set fail.
            await app.Server.StopAsync();
            PhoneScreen.Tap("Flag");
            var uploader = App().Uploader;
            // Waits for the first queue item to reach UploadFailedRetryLater; FirstOrDefault keeps
            // the check null-safe while the queue is still empty.
            Assert.True(Until(() => uploader.Items.FirstOrDefault()?.ItemStatus == ChangeSetForMobile.UploadStatuses.UploadFailedRetryLater), PhoneScreen.Text);
            Assert.StartsWith("Error uploading activity.", uploader.Items.Single().Message);
            // A failed upload records no transaction, the change set stays in the SQLite table and
            // the badge still counts it.
            Assert.Empty(uploader.Transactions);
            Assert.Equal(1, await ChangeSetFunctions.GetTableCount(App().pipeAE.db2.db));
            Assert.Contains("[ icon Cloud_upload ]  1", PhoneScreen.Text);
            // LeaveContext is called on the UI loop as the last step before the session is
            // disposed.
            UiLoop.Invoke(() => uploader.LeaveContext());
        }
    }
}
