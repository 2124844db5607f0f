using static Telbevex.Tests.AppSession;
using System.Reflection;
using Microsoft.Maui.Controls;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Views.DataCarousel;
using Microsoft.Maui.StandIn;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The activity page (route activity?ai=), opened from the team's dashboard against the server replacement.</summary>
    [Collection("app")]
    public class ActivityDetailsTests
    {
        [Fact]
        public async Task OpeningAnActivityShowsItsSummaryAndChangeLog()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            var summary = PhoneScreen.Text;
            // The summary tab lists the activity's name, its assignments with their roles, and the
            // assigned user.
            foreach (var s in new[] { "Inspect transformer T1", "Summary", "Assigned", "Last Modified", "Execution:  Electrical Crew", "Final Approval:  Project Control", "Field User (field.user@telbevex.test)" })
                Assert.Contains(s, summary);
            NextUntil("Change Log");
            // WaitFor is used where content may still be loading. Passing PhoneScreen.Text as the
            // failure message puts the whole screen into a failed assertion.
            Assert.True(PhoneScreen.WaitFor("Notes from the last visit attached."), PhoneScreen.Text);
            Assert.Contains("Lead User", PhoneScreen.Text);
            // Another activity is opened in the same session. Its approval date is built from
            // fixed ticks and shown as a local short date, so this check follows the machine's
            // time zone and culture.
            OpenActivity(303);
            var approved = new DateTime(638860104000000000).ToLocalTime().Date.ToShortDateString();
            Assert.True(PhoneScreen.WaitFor(approved), PhoneScreen.Text);
            Assert.Contains("Final Approval:  Project Control", PhoneScreen.Text);
            Assert.Contains("Lead User", PhoneScreen.Text);
            NextUntil("Change Log");
            Assert.True(PhoneScreen.WaitFor("Cable pulled and tested."), PhoneScreen.Text);
            Assert.Empty(PhoneScreen.Errors);
        }

        [Fact]
        public async Task NextAndPreviousFollowTheTabOrder()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            List<string> tabs = null;
            UiLoop.Invoke(() => tabs = Page().TabPages.Select(t => t.Text).ToList());
            // The tabs between the fixed first four and the closing Finalise tab are not checked
            // here.
            Assert.Equal(new[] { "Summary", "...", "Change Log", "Location" }, tabs.Take(4));
            Assert.Equal("Finalise", tabs.Last());
            var seen = new List<string> { SelectedTab() };
            // Next is tapped while it stays enabled, and the selected tab is recorded after each
            // tap. Matching the full tab list proves that Next visits every tab once, in order,
            // and is disabled on the last tab.
            while (PhoneScreen.Find("Next") is VisualElement { IsEnabled: true }) { TapAndLoad("Next"); seen.Add(SelectedTab()); }
            Assert.Equal(tabs, seen);
            seen.Clear();
            // The walk starts on the last tab, which is never added, and inserts each earlier tab
            // at the front. The result is therefore the tab list without its last entry.
            while (PhoneScreen.Find("Previous") is VisualElement { IsEnabled: true }) { TapAndLoad("Previous"); seen.Insert(0, SelectedTab()); }
            Assert.Equal(tabs.SkipLast(1), seen);
            Assert.Empty(PhoneScreen.Errors);
        }
    
        /// <summary>
        /// Reads the page view model's private field vm_ActivityData by name. If that field is
        /// renamed, GetField gives null and this throws NullReferenceException.
        /// </summary>
        static MobileData_VM Data() => (MobileData_VM)typeof(ActivityDetails2_VM).GetField("vm_ActivityData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page());

        [Fact]
        public async Task EachKindOfCellTakesItsValueThroughTheCarousel()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            TapAndLoad("Next");
            // The first Next moves to the data carousel, which here shows a single page.
            Assert.Contains("< 1/1 >", PhoneScreen.Text);
            PhoneScreen.Type("Area", "South Yard");
            PhoneScreen.Type("Discipline", "Mechanical");
            PhoneScreen.Type("Oil level (%)", "80.5");
            PhoneScreen.Type("Inspection date", "2025-07-01");
            PhoneScreen.Tap("Earthing OK");
            PhoneScreen.Tap("Scan");
            Assert.True(PhoneScreen.WaitFor("camera on"), PhoneScreen.Text);
            Assert.Equal("", PhoneScreen.Do("scan HSS-T1-0002"));
            Assert.True(PhoneScreen.WaitFor("[HSS-T1-0002]"), PhoneScreen.Text);
            Assert.Equal("", PhoneScreen.Do("gps 51.6 -0.2"));
            PhoneScreen.Tap("Update");
            Assert.True(PhoneScreen.WaitFor("Latitude: 51.6, Longitude: -0.2"), PhoneScreen.Text);
            PhoneScreen.Tap("Show On Map");
            PhoneScreen.Tap("Maintenance manual");
            Assert.True(PhoneScreen.WaitFor("Isolate and earth the transformer"), PhoneScreen.Text);
            var screen = PhoneScreen.Text;
            foreach (var s in new[] { "Area: [South Yard]", "Discipline: [Mechanical]", "Oil level (%): [80.5]", "Inspection date: [2025-07-01]", "[ ]", "[ Test certificate", "image: t1-nameplate.png" })
                Assert.Contains(s, screen);
            // DeviceStandIn.Opened records each map and link the app opened, so both taps can be
            // checked without a real device.
            Assert.Contains(DeviceStandIn.Opened, o => o.StartsWith("map: 51.6,-0.2 Inspect transformer T1"));
            Assert.Contains("open: https://docs.telbevex.test/t1-manual", DeviceStandIn.Opened);
            Dictionary<int, string> changes = null;
            UiLoop.Invoke(() => changes = Data().GetDataChanges().ToDictionary(c => c.DataAtt_id, c => c.v));
            // Seven edits give seven changes, one per attribute id. Showing the map and opening
            // the manual add none.
            Assert.Equal(new[] { 2001, 2002, 2003, 2004, 2005, 2006, 2007 }, changes.Keys.Order());
            // The date is stored as the UTC ticks of local midnight on 1 July 2025, written as a
            // string. After the Earthing OK tap, that cell's value is "0".
            Assert.Equal(("South Yard", "Mechanical", "80.5", new DateTime(2025, 7, 1).ToUniversalTime().Ticks.ToString(), "0", "HSS-T1-0002"), (changes[2001], changes[2002], changes[2003], changes[2004], changes[2005], changes[2006]));
            // StartsWith is used because the stored location text goes on past latitude and
            // longitude.
            Assert.StartsWith("Latitude: 51.6, Longitude: -0.2", changes[2007]);
            Assert.Empty(PhoneScreen.Errors);
        }

        [Fact]
        public async Task NumericCellsTakeNumbersOnly()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            TapAndLoad("Next");
            PhoneScreen.Type("Oil level (%)", "full");
            Assert.Contains("Oil level (%): [full] (invalid)", PhoneScreen.Text);
            PhoneScreen.Type("Oil level (%)", "-3.25");
            // A negative decimal is accepted. The trailing newline proves that no "(invalid)"
            // follows the value.
            Assert.Contains("Oil level (%): [-3.25]\n", PhoneScreen.Text);
            PhoneScreen.Type("Area", "12 full");
            // Area is not a numeric cell, so text that begins with a number is not flagged.
            Assert.DoesNotContain("Area: [12 full] (invalid)", PhoneScreen.Text);
        }

        [Fact]
        public async Task OnlyTheCurrentTeamSignsOff()
        {
            await using var app = await AppSession.StartOnActivityAsync(302);
            UiLoop.Invoke(() =>
            {
                var afl = Page().afl;
                // Before a fresh MobileData_VM is built, sign-offs are switched on, a second team
                // with abbreviation CIV is assigned, and attribute 2001's value is cleared. Init
                // must run after these edits so it sees them.
                afl.isDataSignoffsEnabled = true;
                var civil = new Team { id = 141, D = "Civil Crew" };
                civil.SystemAtts[3].DataRec = new DataRec { v = "CIV" };
                afl.Activity.Assignments.Add(new ActivityAssignmentAndPlan { Parent = civil });
                afl.Activity.InstanceAtts.Single(a => a.id == 2001).DataRec = null; // no value yet
                var data = new MobileData_VM(Page());
                data.Init(afl, afl.Activity.InstanceAtts, true, null);
                // The current team's abbreviation comes first, followed by the added team's.
                Assert.Equal(new[] { "ELC", "CIV" }, data.TeamAbbrevs);
                var oil = data.Sections.Single().Atts.Single(a => a.da.id == 2003);
                // For oil level, the current team's sign-off is enabled and already approved. The
                // other team's sign-off is disabled and not approved.
                Assert.Equal((true, true, false, false), (oil.signoffs[0].IsEnabled, oil.signoffs[0].IsApproved, oil.signoffs[1].IsEnabled, oil.signoffs[1].IsApproved));
                // Nothing is reported until a sign-off differs from its starting state.
                Assert.Empty(data.GetSignoffs());
                oil.signoffs[0].IsApproved = false;
                oil.signoffs[1].IsApproved = true;
                // Both toggles change state, but only the current team's is returned, as an
                // unapproval of 2003.
                var signoff = Assert.Single(data.GetSignoffs());
                Assert.Equal((2003, false), (signoff.DataAtt_id, signoff.SignOffValue));
                data.Sections.Single().Atts.Single(a => a.da.id == 2001).signoffs[0].IsApproved = true;
                // An attribute with no value can still be approved. Order sorts the tuples by
                // attribute id.
                Assert.Equal(new[] { (2001, true), (2003, false) }, data.GetSignoffs().Select(x => (x.DataAtt_id, x.SignOffValue)).Order());
            });
        }

        [Fact]
        public async Task ADateCellRecordsOnlyARealChange_AndAClearedDateIsBuiltAgainEmpty()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            UiLoop.Invoke(() =>
            {
                var date = Page().afl.Activity.InstanceAtts.Single(a => a.id == 2004);
                var cell = new EditableDateCell_VM(Page(), date, null, null);
                // A cell built from the attribute's stored value, with nothing edited, reports no
                // change.
                Assert.Null(cell.GetChange());
                cell.BindableValue = null;
                // Clearing the date gives a change whose value, when used as a new cell's starting
                // value, builds a cell with an empty date.
                Assert.Null(new EditableDateCell_VM(Page(), date, cell.GetChange().v, null).BindableValue);
            });
        }

        [Fact]
        public async Task AFailedGpsLookupKeepsTheLocation()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            TapAndLoad("Next");
            var here = DeviceStandIn.Location;
            DeviceStandIn.Location = null;
            try
            {
                PhoneScreen.Tap("Update");
                Assert.True(PhoneScreen.WaitFor("Unable to determine location"), PhoneScreen.Text);
            }
            finally { DeviceStandIn.Location = here; }
            PhoneScreen.Answer("OK");
            // The alert is dismissed, and the location cell still shows the earlier position.
            // Carriage returns are removed so the check works with either line ending.
            Assert.Contains("* Location\n      51.5072,-0.1276,12\n", PhoneScreen.Text.Replace("\r", ""));
            // The failed lookup records no change for the location attribute 2007.
            UiLoop.Invoke(() => Assert.DoesNotContain(Data().GetDataChanges(), c => c.DataAtt_id == 2007));
        }
    }
}
