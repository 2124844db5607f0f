/*
 * Raises an ad hoc activity from the Defect Report template by driving the simulated phone. It
 * then checks the server's Store for the new activity, its state, its attribute values and its
 * link to an asset. Both tests start a fresh app session, open the team and tap and type by
 * visible text. Each waits for the upload marker to disappear before reading the Store and ends by
 * leaving the uploader's context on the UI loop.
 */
using static Telbevex.Tests.AppSession;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.StandIn;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Telbevex.MobileMAUI.Views.RaiseAdhoc;
using Telbevex.Server;
using Xunit;
using static Telbevex.Tests.SubmitTests;

namespace Telbevex.Tests
{
    /// <summary>Raising an ad hoc activity from a template: for the selected asset, a searched one or a text description; the upload makes the new activity.</summary>
    [Collection("app")]
    public class RaiseAdhocTests
    {
        /// <summary>
        /// Finds the raise view model among the current page's tab pages; Single fails if the page
        /// holds none or several. The lookup runs inside UiLoop.Invoke and hands the result out
        /// through a captured local.
        /// </summary>
        static RaiseAdhoc_VM Raise() { RaiseAdhoc_VM vm = null; UiLoop.Invoke(() => vm = Page().TabPages.Select(t => ((DetailsTabItem_VM)t).vm_View).OfType<RaiseAdhoc_VM>().Single()); return vm; }

        /// <summary>
        /// Reads the description and the chosen asset id in one UI-loop call so the pair comes from
        /// the same moment; the second test shows the id is 0 when the raise is for a text
        /// description.
        /// </summary>
        static (string, int) Raising() { (string, int) r = default; UiLoop.Invoke(() => r = (Raise().Get_Raising_Desc(), Raise().Get_Raising_SimObj_id())); return r; }

        /// <summary>
        /// Taps the hit only after "Search Complete" appears, so the result list is on screen; on
        /// timeout the assert message is the whole screen text.
        /// </summary>
        static void SearchAndPick(string text, string hit)
        {
            PhoneScreen.Tap("Search");
            PhoneScreen.Type("Enter your search query here...", text);
            PhoneScreen.Tap("Begin Search");
            Assert.True(PhoneScreen.WaitFor("Search Complete"), PhoneScreen.Text);
            PhoneScreen.Tap(hit);
        }

        [Fact]
        public async Task RaisedFromTheRaiseTabOnASearchedAsset_IsANewActivityFoundBySearch()
        {
            await using var app = await AppSession.StartAsync();
            var store = app.Server.Services.GetRequiredService<Store>();
            // The team dashboard loads asynchronously, so its Raise tab gets the longer 30-second
            // wait.
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            PhoneScreen.Tap("Raise");
            Assert.True(PhoneScreen.WaitFor("[ Defect Report ]"), PhoneScreen.Text);
            PhoneScreen.Tap("Defect Report");
            Assert.True(PhoneScreen.WaitFor("Raising For", 30000), PhoneScreen.Text);
            SearchAndPick("Transformer", "Transformer T1");
            Assert.True(PhoneScreen.WaitFor("Selected Item Transformer T1"), PhoneScreen.Text);
            NextUntil("...");
            PhoneScreen.Type("Area", "North Yard");
            PhoneScreen.Type("Defect description", "Oil leak on the LV side");
            NextUntil("Finalise");
            PhoneScreen.Tap("Submit");
            Assert.True(PhoneScreen.WaitFor("My activities", 10000), PhoneScreen.Text);
            // "My activities" appears before the upload finishes; waiting for the Cloud_upload
            // marker to vanish means the Store holds the activity before it is queried.
            Assert.True(Until(() => !PhoneScreen.Text.Contains("Cloud_upload")), PhoneScreen.Text);

            // The new activity is named with the template name, a colon and the picked asset's
            // description.
            var raised = store.Activities.Single(a => a.D == "Defect Report: Transformer T1");
            // Submit stores the activity as done and awaiting the lead's check; the state is held
            // as an int in C and cast to the enum here.
            Assert.Equal(ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL, (ActivityInstance.State)(int)raised.C);
            // Attribute 2101 holds the text typed into "Defect description".
            Assert.Equal("Oil leak on the LV side", raised.InstanceAtts.Single(a => a.Id == 2101).DataRec.V);
            // A relation of type ActivityInstance_ExternalObj links the activity, as parent, to
            // asset 501, the Transformer T1 picked by search.
            Assert.Contains(store.Rels, r => r.IdP == raised.Id && r.IdC == 501 && (int?)r.RtA == (int)RelTypes.ActivityInstance_ExternalObj);

            PhoneScreen.Tap("Search");
            PhoneScreen.Type("Enter your search query here...", "oil leak");
            PhoneScreen.Tap("Begin Search");
            // Searching for words from the description finds exactly the new activity, so the
            // typed value is searchable once uploaded.
            Assert.True(PhoneScreen.WaitFor("Activities 1"), PhoneScreen.Text);
            PhoneScreen.Tap("Defect Report: Transformer T1");
            // The opened activity shows its server id as its reference.
            Assert.True(PhoneScreen.WaitFor("Ref: " + raised.Id, 30000), PhoneScreen.Text);
            Assert.Empty(PhoneScreen.Errors);
            UiLoop.Invoke(() => App().Uploader.LeaveContext());
        }

        [Fact]
        public async Task TheActivityIsRaisedForTheChosenAssetOrDescription()
        {
            await using var app = await AppSession.StartAsync();
            var store = app.Server.Services.GetRequiredService<Store>();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            // Opens the ad hoc raise directly for asset 501, which the next lines show arrives
            // preselected as Transformer T1.
            UiLoop.Invoke(() => Navigate.ActivityDetails_Adhoc(80, 501));
            Assert.True(PhoneScreen.WaitFor("Selected Item Transformer T1", 30000), PhoneScreen.Text);
            Assert.Equal(("Transformer T1", 501), Raising());
            SearchAndPick("Switchgear", "Switchgear SG-2");
            Assert.True(PhoneScreen.WaitFor("Selected Item Switchgear SG-2"), PhoneScreen.Text);
            // Picking another asset replaces both the description and the id.
            Assert.Equal(("Switchgear SG-2", 503), Raising());
            PhoneScreen.Tap("Text Description");
            PhoneScreen.Type("Enter a description here...", "Fence damaged by storm");
            // Switching to a text description sets the id to 0 and uses the typed text as the
            // description.
            Assert.Equal(("Fence damaged by storm", 0), Raising());

            NextUntil("Finalise");
            // This run saves instead of submitting, which leads to a different stored state than
            // the first test.
            PhoneScreen.Tap("Save");
            Assert.True(PhoneScreen.WaitFor("My activities", 10000), PhoneScreen.Text);
            Assert.True(Until(() => !PhoneScreen.Text.Contains("Cloud_upload")), PhoneScreen.Text);
            var raised = store.Activities.Single(a => a.D == "Defect Report: Fence damaged by storm");
            Assert.Equal(ActivityInstance.State.Response, (ActivityInstance.State)(int)raised.C); // a new ad hoc is saved as a response
            // With asset id 0, no asset relation is created for the activity.
            Assert.DoesNotContain(store.Rels, r => r.IdP == raised.Id && (int?)r.RtA == (int)RelTypes.ActivityInstance_ExternalObj);
            UiLoop.Invoke(() => App().Uploader.LeaveContext());
        }
    }
}
