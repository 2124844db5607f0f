/*
 * Tests the dashboard's Search tab on the simulated phone: results split over tabs, the
 * 3-character minimum, the list of previous searches, and a barcode scan that starts a search.
 * Each test starts a fresh app session and opens the team's Search tab. Outcomes are judged from
 * the screen text and from the route on top of the navigation stack.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.Dashboard4;
using Telbevex.MobileMAUI.Views.Search;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The dashboard's Search tab: results in their tabs, the 3-character rule, previous searches, a scanned code.</summary>
    [Collection("app")]
    public class SearchTests
    {
        /// <summary>Opens the team's dashboard on its Search tab (showing a SearchView over the tab's SearchView_VM where the page does not).</summary>
        static void OpenSearchTab()
        {
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            PhoneScreen.Tap("Search");
            Assert.True(PhoneScreen.WaitFor("Begin Search"), PhoneScreen.Text);
        }

        static void Search(string text)
        {
            PhoneScreen.Type("Enter", text);
            PhoneScreen.Tap("Begin Search");
        }

        static void AssertRoute(string navString)
        {
            // Polls the top of the navigation stack every 50 ms for up to 15 seconds, because
            // navigation after a tap completes asynchronously; the assertion compares the last
            // route read, so a timeout reports the route actually reached.
            var end = DateTime.UtcNow.AddSeconds(15);
            string route = null;
            // route starts null, so the loop reads at least once unless the deadline has already
            // passed; each read runs on the UI loop.
            while (DateTime.UtcNow < end && route != navString) { Thread.Sleep(50); UiLoop.Invoke(() => route = Navigate.NavStack.Peek().GetNavString()); }
            Assert.Equal(navString, route);
        }

        [Fact]
        public async Task SearchShowsResultsInEachTabAndOpensTheTappedAsset()
        {
            await using var app = await AppSession.StartAsync();
            OpenSearchTab();
            Search("out");
            Assert.True(PhoneScreen.WaitFor("Search Complete 'out'"), PhoneScreen.Text);
            // The Activities tab is shown first, with its count of 2 for "out".
            Assert.Contains("Activities 2", PhoneScreen.Text);
            Assert.Contains("Pull cable C-12", PhoneScreen.Text);
            // Each other tab must show its own hit and hide the activity listed under Activities,
            // so the tabs separate results by kind.
            foreach (var (tab, hit) in new[] { ("Components", "Switchgear SG-2"), ("Cables", "Cable C-12"), ("Saved Layouts", "Harbour Substation Layout") })
            {
                PhoneScreen.Tap(tab);
                Assert.True(PhoneScreen.WaitFor(hit), PhoneScreen.Text);
                Assert.DoesNotContain("Pull cable C-12", PhoneScreen.Text);
            }
            PhoneScreen.Tap("Cables");
            PhoneScreen.Tap("Cable C-12");
            // Tapping a cable opens the activity route keyed by xo=502, the asset's id, whereas an
            // activity opens with ai= as in the next test.
            AssertRoute("//activity?xo=502");
        }

        [Fact]
        public async Task ShortTextIsRefusedAndPreviousSearchesAreKeptAndReused()
        {
            await using var app = await AppSession.StartAsync();
            OpenSearchTab();
            Search("ab");
            // Two characters are refused with a message and no search runs; the check further down
            // shows the refused text is not kept as a previous search.
            Assert.True(PhoneScreen.WaitFor("Search string must be 3 characters minimum."), PhoneScreen.Text);
            PhoneScreen.Tap("icon Cancel");
            foreach (var text in new[] { "yard", "cable" })
            {
                Search(text);
                Assert.True(PhoneScreen.WaitFor($"Search Complete '{text}'"), PhoneScreen.Text);
                PhoneScreen.Tap("icon Cancel");
            }
            PhoneScreen.Tap("Previous Searches");
            Assert.True(PhoneScreen.WaitFor("[ yard ]"), PhoneScreen.Text); // the values come after the popup
            var offered = PhoneScreen.Text;
            // The later search, cable, is listed before yard, so previous searches are shown
            // newest first.
            Assert.True(offered.IndexOf("[ cable ]") < offered.IndexOf("[ yard ]"), offered);
            Assert.DoesNotContain("[ ab ]", offered);
            PhoneScreen.Tap("yard");
            // Tapping an entry only fills the query box; Begin Search still has to be tapped to
            // run it.
            Assert.True(PhoneScreen.WaitFor("Enter your search query here...: [yard]"), PhoneScreen.Text);
            PhoneScreen.Tap("Begin Search");
            Assert.True(PhoneScreen.WaitFor("Replace breaker CB-4"), PhoneScreen.Text);
            PhoneScreen.Tap("Replace breaker CB-4");
            AssertRoute("//activity?ai=302");
        }

        [Fact]
        public async Task ScannedCodeLeadsToASearch()
        {
            await using var app = await AppSession.StartAsync();
            OpenSearchTab();
            PhoneScreen.Tap("Barcode Scan");
            Assert.True(PhoneScreen.WaitFor("(camera on"), PhoneScreen.Text);
            // Do returns an empty string when the scan command is accepted, and the scanned text
            // C-12 is then searched without further taps.
            Assert.Equal("", PhoneScreen.Do("scan C-12"));
            Assert.True(PhoneScreen.WaitFor("Search Complete 'C-12'"), PhoneScreen.Text);
            Assert.Contains("Defect Report: damaged cable gland", PhoneScreen.Text);
            PhoneScreen.Tap("icon Cancel");
            // Cancelling the results leaves the scanned text in the query box.
            Assert.True(PhoneScreen.WaitFor("Enter your search query here...: [C-12]"), PhoneScreen.Text);
        }
    }
}
