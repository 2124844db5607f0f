/*
 * Drives a signed-in session to the team's dashboard and checks tab switching, an offline refresh,
 * and two page-menu settings that must survive a restart. The restart tests read the app data
 * folder path from the first session's environment variable and hand it to a second StartAsync.
 * SecureStorage read at the second start therefore holds what the first session wrote. RunMenuItem
 * waits for each menu item to show before tapping it.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>Opening a team: the dashboard, its tabs and the page menu's settings.</summary>
    [Collection("app")]
    public class DashboardTests
    {
        static void OpenDashboard()
        {
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
        }

        static void RunMenuItem(string item)
        {
            PhoneScreen.Tap("#pageButton_Menu");
            Assert.True(PhoneScreen.WaitFor(item), PhoneScreen.Text);
            PhoneScreen.Tap(item);
        }

        [Fact]
        public async Task TeamTapOpensTheDashboardAndItsTabsSwitch()
        {
            await using var app = await AppSession.StartAsync();
            OpenDashboard();
            var screen = PhoneScreen.Text;
            Assert.Contains("Dashboard", screen);
            Assert.Contains("Harbour Substation - Substation Upgrade", screen);
            // A trailing " *" marks the selected tab in the screen text, so Browse is selected on
            // opening.
            foreach (var tab in new[] { "[ Browse ] *", "[ Search ]", "[ Raise ]", "[ Travel Mode ]" }) Assert.Contains(tab, screen);
            PhoneScreen.Tap("Search");
            Assert.True(PhoneScreen.WaitFor("Begin Search"), PhoneScreen.Text);
            Assert.Contains("[ Search ] *", PhoneScreen.Text);
            PhoneScreen.Tap("Raise");
            Assert.True(PhoneScreen.WaitFor("Defect Report"), PhoneScreen.Text);
            // Switching to Raise replaces the tab content, so the Search tab's button is gone once
            // Defect Report shows.
            Assert.DoesNotContain("Begin Search", PhoneScreen.Text);
        }

        [Fact]
        public async Task RefreshOfflineFromTheSearchTabShowsTheTabsWithoutSearch()
        {
            await using var app = await AppSession.StartAsync();
            OpenDashboard();
            PhoneScreen.Tap("Search");
            Assert.True(PhoneScreen.WaitFor("Begin Search"), PhoneScreen.Text);
            // The offline switch applies to the whole screen, so finally turns it off even when an
            // assertion fails. Left on, later tests in the collection would run offline.
            try
            {
                PhoneScreen.Do("offline on");
                RunMenuItem("Refresh");
                // Until polls the whole screen text because the test waits for the Search tab to
                // vanish, not for some text to appear.
                Assert.True(AppSession.Until(() => !PhoneScreen.Text.Contains("[ Search ]")), PhoneScreen.Text);
                Assert.True(PhoneScreen.WaitFor("[ Browse ] *"), PhoneScreen.Text);
                Assert.Empty(PhoneScreen.Errors);
            }
            finally { PhoneScreen.Do("offline off"); }
        }

        [Fact]
        public async Task ShowCompletedIsSavedAndReadAtTheNextStart()
        {
            string appData;
            await using (var app = await AppSession.StartAsync())
            {
                // This is read while the first session runs; StartAsync set it to that session's
                // new temp folder.
                appData = Environment.GetEnvironmentVariable("TELBEVEX_APPDATA");
                OpenDashboard();
                RunMenuItem("Dashboard settings");
                Assert.True(PhoneScreen.WaitFor("Hidden (default)"), PhoneScreen.Text);
                PhoneScreen.Tap("Hidden (default)");
                Assert.True(PhoneScreen.WaitFor("Visible"), PhoneScreen.Text);
                PhoneScreen.Tap("Ok");
                Assert.True(PhoneScreen.WaitFor("[ Raise ]"), PhoneScreen.Text);
                // The stored value is the string "1", read back straight from SecureStorage before
                // the session is disposed.
                Assert.Equal("1", await SecureStorage.GetAsync(Module1.SecureStorage_ShowCompletedActivities));
            }
            await using (var again = await AppSession.StartAsync(appData: appData))
                Assert.True(((App)Application.Current).ShowCompletedActivities);
        }

        [Fact]
        public async Task AppThemeIsSavedAndAppliedAtTheNextStart()
        {
            string appData;
            await using (var app = await AppSession.StartAsync())
            {
                appData = Environment.GetEnvironmentVariable("TELBEVEX_APPDATA");
                OpenDashboard();
                RunMenuItem("Toggle light/dark mode");
                Assert.True(PhoneScreen.WaitFor("Dark Mode"), PhoneScreen.Text);
                PhoneScreen.Tap("Dark Mode");
                Assert.True(PhoneScreen.WaitFor("[ Raise ]"), PhoneScreen.Text);
                Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);
                Assert.Equal("Dark", await SecureStorage.GetAsync(Module1.SecureStorage_CurrentAppTheme));
            }
            await using (var again = await AppSession.StartAsync(appData: appData))
                Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);
        }
    }
}
