/*
 * Checks the dashboard's Browse tab on a phone session and the pieces it is built from: grouped
 * state counts and the node-type glyph converter. The first test taps down the tree by the labels
 * it shows, each tap waiting for the next level's text. It then reads the expanded node's view
 * model to check counts and colours directly. The other two tests call a static helper and a
 * converter without starting the app.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.StandIn;
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages.Dashboard4;
using Telbevex.MobileMAUI.Resources.Converters;
using Telbevex.MobileMAUI.Views.PivotTop;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The dashboard's Browse tab: the team's pivot tree, expanded node by node, with state counts and colours.</summary>
    [Collection("app")]
    public class BrowseTests
    {
        static object Convert(IValueConverter c, object v) => c.Convert(v, typeof(object), null, null);

        [Fact]
        public async Task BrowseTab_ExpandsTheTeamsTreeDownToActivities_WithCountsAndColours()
        {
            await using var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            UserDashboard4_VM dashboard = null;
            // The view model is read once here, on the UI loop, and kept. Later lines read its
            // nodes off the UI loop after the taps have settled.
            UiLoop.Invoke(() => dashboard = (UserDashboard4_VM)Shell.Current.CurrentPage.BindingContext);
            Assert.True(PhoneScreen.WaitFor("My activities: 2 activities"), PhoneScreen.Text);

            PhoneScreen.Tap("Team activities");
            Assert.True(PhoneScreen.WaitFor("Team activities: 3 activities"), PhoneScreen.Text);
            PhoneScreen.Tap("North Yard 2 activities");
            Assert.True(PhoneScreen.WaitFor("Electrical 2 activities"), PhoneScreen.Text);
            PhoneScreen.Tap("Electrical 2 activities");
            Assert.True(PhoneScreen.WaitFor("Replace breaker CB-4"), PhoneScreen.Text);
            Assert.Contains("[ Inspect transformer T1 In Progress ]", PhoneScreen.Text);
            Assert.Contains("South Yard 1 activities", PhoneScreen.Text);

            // The nodes' rules: a folder's state counts by the TM's state groups; activities are leaves coloured by their state's group.
            var electrical = dashboard.vm_Pivot.NodesForTeam[0].Children.Single();
            Assert.False(electrical.IsLeaf);
            Assert.True(electrical.IsExpanded);
            Assert.False(electrical.ShowStateSummary); // a phone: the summaries are shown on tablets only
            // Electrical holds one Assigned and one Awaiting Checking activity, so its summary has
            // two groups, each counted 1, in the order first met.
            Assert.Equal(new[] { ("Assigned", 1), ("Awaiting Checking", 1) }, electrical.n.StateSummary.Select(s => (s.short_name, s.itemCount)));
            Assert.Equal(Colors.DodgerBlue, electrical.n.GlyphColor);
            Assert.All(electrical.Children, leaf => Assert.True(leaf.IsLeaf));
            Assert.Equal(new[] { Color.FromRgb(30, 144, 255), Color.FromRgb(255, 215, 0) }, electrical.Children.Select(c => c.n.GlyphColor));

            // The state colour converters follow the team's state groups.
            Assert.Equal(Color.FromRgba(255, 215, 0, 255), Convert(new ActivityStateToColorFullConverter(), 3));
            Assert.Equal(Color.FromRgba(255, 0, 0, 76), Convert(new ActivityStateToColorSemiConverter(), 4));
            Assert.Equal(Colors.DodgerBlue, Convert(new ActivityStateToColorFullConverter(), 12));
        }

        [Fact]
        public void GroupedStateCounts_AddUpTheStatesOfEachGroup_InTheOrderFirstMet()
        {
            // The groups are fetched with a null argument. The last assertion checks that grouping
            // leaves their itemCount at zero, so the summary's counts live in its own objects.
            var groups = ActivityStateForAppScope.GetStates_TM_AE(null);
            // index i counts state i + 1: 2 Assigned, 1 awaiting checking (3), 1 + 3 flagged (4, 5), 5 in state 12 that no TM group holds
            var counts = new List<int> { 0, 2, 1, 1, 3, 0, 0, 0, 0, 0, 0, 5 };
            var summary = Telbevex.Base.ViewModels.Pivot.PivotNode_VM.GetGroupedStateCounts(counts, groups);
            // Flagged merges two states into one entry of 1 + 3 = 4. The 5 counted in a state
            // outside every group is dropped rather than shown as an entry of its own, and zero
            // counts add nothing.
            Assert.Equal(new[] { ("Assigned", 2), ("Awaiting Checking", 1), ("Flagged", 4) }, summary.Select(s => (s.short_name, s.itemCount)));
            Assert.Equal((255, 0, 0), (summary[2].colorR, summary[2].colorG, summary[2].colorB));
            Assert.All(groups, g => Assert.Equal(0, g.itemCount));
        }

        [Fact]
        public void PivotNodeTypeToGlyph_GivesActivitiesAssetsAndEventsTheirGlyph_ElseAFolder()
        {
            var c = new PivotNodeTypeToGlyphConverter();
            // A null type falls back to the same glyph string as Folder.
            Assert.Equal(new object[] { "\ue294", "\ueb36", "\ue0b9", "\ue2c7", "\ue2c7" },
                new object[] { ObjTypes.ActivityInstance, ObjTypes.SimObject_Object, ObjTypes.UserDrivenEvent, ObjTypes.Folder, null }.Select(t => Convert(c, t)));
        }
    }
}
