using Microsoft.Maui.Controls;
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
        static async Task<AppSession> OpenActivity(int id)
        {
            var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("Browse", 30000), PhoneScreen.Text);
            UiLoop.Invoke(() => Navigate.ActivityDetails(id));
            Assert.True(PhoneScreen.WaitFor("Ref: " + id, 30000), PhoneScreen.Text);
            return app;
        }

        static ActivityDetails2_VM Page() { ActivityDetails2_VM vm = null; UiLoop.Invoke(() => vm = (ActivityDetails2_VM)Shell.Current.CurrentPage.BindingContext); return vm; }

        /// <summary>Taps, then waits until the page has loaded the tab.</summary>
        static void TapAndLoad(string button)
        {
            PhoneScreen.Tap(button);
            for (bool busy = true; busy; Thread.Sleep(20)) UiLoop.Invoke(() => busy = Page().IsBusy);
        }

        static string SelectedTab() { string t = null; UiLoop.Invoke(() => t = Page().SelectedTabText); return t; }

        [Fact]
        public async Task OpeningAnActivityShowsItsSummaryAndChangeLog()
        {
            await using var app = await OpenActivity(301);
            var summary = PhoneScreen.Text;
            foreach (var s in new[] { "Inspect transformer T1", "Summary", "Assigned", "Last Modified", "Execution:  Electrical Crew", "Final Approval:  Project Control", "Field User (field.user@telbevex.test)" })
                Assert.Contains(s, summary);
            while (SelectedTab() != "Change Log") TapAndLoad("Next");
            Assert.True(PhoneScreen.WaitFor("Notes from the last visit attached."), PhoneScreen.Text);
            Assert.Contains("Lead User", PhoneScreen.Text);
        }

        [Fact]
        public async Task NextAndPreviousFollowTheTabOrder()
        {
            await using var app = await OpenActivity(301);
            List<string> tabs = null;
            UiLoop.Invoke(() => tabs = Page().TabPages.Select(t => t.Text).ToList());
            Assert.Equal(new[] { "Summary", "...", "Change Log", "Location" }, tabs.Take(4));
            Assert.Equal("Finalise", tabs.Last());
            var seen = new List<string> { SelectedTab() };
            while (PhoneScreen.Find("Next") is VisualElement { IsEnabled: true }) { TapAndLoad("Next"); seen.Add(SelectedTab()); }
            File.WriteAllText("/tmp/dt/next.txt", PhoneScreen.Text + string.Join("\n", PhoneScreen.Errors));
            Assert.Equal(tabs, seen);
            seen.Clear();
            while (PhoneScreen.Find("Previous") is VisualElement { IsEnabled: true }) { TapAndLoad("Previous"); seen.Insert(0, SelectedTab()); }
            Assert.Equal(tabs.SkipLast(1), seen);
            Assert.Empty(PhoneScreen.Errors);
        }
    }
}
