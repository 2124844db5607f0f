/*
 * Checks what each tab of the asset page shows, for assets opened either by navigating to an id or
 * by tapping a search result. OpenAsset starts a signed-in session and waits for the dashboard's
 * Browse text before Open navigates. Loaded, Tab and Tabs all read the current Shell page's view
 * model through Page() on the UI loop, so they work only once the asset page is current. Text
 * checks match the rendered screen, such as "field: [..]" lines and bracketed buttons.
 */
using static Telbevex.Tests.AppSession;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The activity page in asset mode (route activity?xo=): the DAD tabs read from the server's SimObjectWrapper.</summary>
    [Collection("app")]
    public class AssetDetailsTests
    {
        static async Task<AppSession> OpenAsset(int id, string name)
        {
            var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("Browse", 30000), PhoneScreen.Text);
            Open(id, name);
            return app;
        }

        static void Open(int id, string name)
        {
            UiLoop.Invoke(() => Navigate.ActivityDetails_XObj(id));
            Loaded(id, name);
        }

        /// <summary>Waits until the page shows the asset with its tabs.</summary>
        static void Loaded(int id, string name)
        {
            Assert.True(PhoneScreen.WaitFor("==== " + name, 30000), PhoneScreen.Text);
            // Matching the heading text can succeed before the view model has caught up. This loop
            // also waits until the page holds this asset's id, is not busy and has built its tabs.
            // Without the id check, a second Open on the same page could pass on the previous
            // asset's state.
            for (bool busy = true; busy; Thread.Sleep(20)) UiLoop.Invoke(() => busy = Page()._xo_id != id || Page().IsBusy || Page().TabPages.Count == 0);
        }

        /// <summary>Selects the tab from the page's side menu items (as a tap on its menu entry does) and answers the screen once it shows text.</summary>
        static string Tab(string text, string waitFor)
        {
            // The tab is selected on the UI loop instead of by a tap. Single fails the test if no
            // tab, or more than one, has that text.
            UiLoop.Invoke(() => Page().SelectAndLoadTab(Page().TabPages.Single(t => t.Text == text), false));
            Assert.True(PhoneScreen.WaitFor(waitFor), PhoneScreen.Text);
            return PhoneScreen.Text;
        }

        static List<string> Tabs() { List<string> t = null; UiLoop.Invoke(() => t = Page().TabPages.Select(x => x.Text).ToList()); return t; }

        [Fact]
        public async Task AComponentShowsItsSummaryDataFilesRelationshipsConnectionsAndActivities()
        {
            await using var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            // This waits for the Raise tab text, so the dashboard's tab strip is shown before
            // Search is tapped.
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            PhoneScreen.Tap("Search");
            PhoneScreen.Type("Enter", "yard");
            PhoneScreen.Tap("Begin Search");
            Assert.True(PhoneScreen.WaitFor("Search Complete 'yard'"), PhoneScreen.Text);
            PhoneScreen.Tap("Components");
            PhoneScreen.Tap("Switchgear SG-2");
            // Tapping a search result opens the same asset page as Navigate.ActivityDetails_XObj,
            // so the shared wait applies; 503 is the id this switchgear is expected to have.
            Loaded(503, "Switchgear SG-2");
            Assert.Contains("51.5069,-0.1281,11", PhoneScreen.Text);
            var summary = Tab("Summary", "Source id");
            foreach (var s in new[] { "field: [Switchgear SG-2]", "field: [503]", "field: [South Yard]", "field: [Component]" })
                Assert.Contains(s, summary);
            // A component's summary has no "Connected Between" block, unlike the cable's in the
            // next test.
            Assert.DoesNotContain("Connected Between", summary);
            var data = Tab("Data", "Busbar rating");
            Assert.Contains("Panels\n    6", data);
            Assert.Contains("1250 A", data);
            Tab("Reference Materials", "SG-2-single-line.txt");
            var rels = Tab("Relationships", "Linked To");
            foreach (var s in new[] { "Harbour Substation Layout", "Electrical", "Transformer T1", "Cable C-12" })
                Assert.Contains(s, rels);
            var conns = Tab("Connections", "Block Connections");
            Assert.Contains("Cable C-12  Transformer T1", conns);
            Tab("Related Activities", "[ Replace breaker CB-4");
            // The T1 inspection must be absent, so the list is limited to activities of this
            // asset.
            Assert.DoesNotContain("Inspect transformer T1", PhoneScreen.Text);
            Assert.DoesNotContain(Tabs(), t => t.StartsWith("Contained"));
            Assert.Empty(PhoneScreen.Errors);
        }

        [Fact]
        public async Task ACableShowsTheComponentsItJoinsAndASavedLayoutItsContents()
        {
            await using var app = await OpenAsset(502, "Cable C-12");
            var summary = Tab("Summary", "Connected Between");
            Assert.Contains("[ Transformer T1 ]\n  and\n  [ Switchgear SG-2 ]", summary);
            Assert.Contains("4 x 240 mm2", Tab("Data", "Cores"));
            var conns = Tab("Connections", "Block Connections");
            Assert.Contains("Switchgear SG-2  * Cable C-12", conns);
            Assert.Contains("Cable C-12  Transformer T1", conns);
            Tab("Related Activities", "[ Pull cable C-12");
            Assert.DoesNotContain(Tabs(), t => t.StartsWith("Contained"));

            // Open reuses the current asset page, which is why Loaded checks the id. The layout
            // then has no Connections tab, and the cable appears only among the contained
            // connectors.
            Open(500, "Harbour Substation Layout");
            Assert.DoesNotContain("Connections", Tabs());
            var components = Tab("Contained Components", "Switchgear SG-2");
            Assert.Contains("Transformer T1", components);
            Assert.DoesNotContain("Cable C-12", components);
            var connectors = Tab("Contained Connectors", "Cable C-12");
            Assert.DoesNotContain("Transformer T1", connectors);
            Assert.Empty(PhoneScreen.Errors);
        }
    }
}
