/*
 * Hands links to the running activity through the screen's link command and checks both the text
 * shown and the route on top of the navigation stack. OnDashboard waits for the dashboard's
 * activity count, not just the team tap, before any link is sent. Each Link call first requires
 * the command to answer an empty string, then waits for the expected text, then compares the top
 * route string.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>ae://{project}/{id}/{context}/{text} links handed to MainActivity: each context opens its page for the open team's project.</summary>
    [Collection("app")]
    public class DeepLinkTests
    {
        static async Task<AppSession> OnDashboard()
        {
            var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("My activities: 2 activities", 30000), PhoneScreen.Text); // loaded: a page opened while it loads finds no tabs on the way back
            return app;
        }

        static void Link(string url, string route, string shows)
        {
            Assert.Equal("", PhoneScreen.Do("link " + url));
            Assert.True(PhoneScreen.WaitFor(shows, 30000), PhoneScreen.Text);
            string now = null;
            // NavStack is read on the UI loop. Peek takes the latest entry without removing it, so
            // the stack is unchanged for later links.
            UiLoop.Invoke(() => now = Navigate.NavStack.Peek().GetNavString());
            Assert.Equal(route, now);
        }

        [Fact]
        public async Task EditAndActivityDetailsLinksOpenTheActivity()
        {
            await using var app = await OnDashboard();
            Link("ae://30/301/edit", "//activity?ai=301", "==== Inspect transformer T1");
            Link("ae://30/302/1", "//activity?ai=302", "==== Replace breaker CB-4");
        }

        [Fact]
        public async Task AssetLinkOpensTheAssetPage()
        {
            await using var app = await OnDashboard();
            Link("ae://30/503/xobj_view", "//activity?xo=503", "==== Switchgear SG-2");
        }

        [Fact]
        public async Task SearchLinkFromAnActivityShowsTheResultsOnTheSearchTabAndOpensAnAsset()
        {
            await using var app = await OnDashboard();
            Link("ae://30/301/edit", "//activity?ai=301", "==== Inspect transformer T1");
            // A search link with id 0 lands on the dashboard route, not an activity route, and
            // runs the search there.
            Link("ae://30/0/search/Switchgear", "//dashboard?fromProjSelectionWindow=1&includeAdhocs=1", "Search Complete 'Switchgear'");
            Assert.Contains("Components 1", PhoneScreen.Text);
            PhoneScreen.Tap("Components");
            PhoneScreen.Tap("Switchgear SG-2");
            Assert.True(PhoneScreen.WaitFor("==== Switchgear SG-2", 30000), PhoneScreen.Text);
            Assert.Empty(PhoneScreen.Errors);
        }

        [Fact]
        public async Task AdhocLinkOpensTheAdhocPageOfTheTemplate()
        {
            await using var app = await OnDashboard();
            Link("ae://30/80/adhoc", "//activity?template=80&xo=0", "==== Raise: Defect Report");
            // This polls the template page's IsBusy so the alert is answered only after its tabs
            // have finished loading.
            for (bool busy = true; busy; Thread.Sleep(20)) UiLoop.Invoke(() => busy = ((BasePage_VM)Shell.Current.CurrentPage.BindingContext).IsBusy);
            PhoneScreen.Do("answer OK"); // an alert the page's tabs may have raised would stay on the screen for the next test
        }

        [Fact]
        public async Task ALinkAtLaunchOrForAnotherProjectShowsItsMessage()
        {
            // signedIn: false skips StartAsync's wait for the team list, since here the link's
            // message is expected to show first.
            await using var app = await AppSession.StartAsync("ae://30/301/edit", signedIn: false);
            Assert.True(PhoneScreen.WaitFor("The link is not for the current project", 30000), PhoneScreen.Text);
            PhoneScreen.Answer("OK");
            Assert.True(PhoneScreen.WaitFor("Electrical Crew", 30000), PhoneScreen.Text);
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("[ Raise ]", 30000), PhoneScreen.Text);
            // Project 31 differs from the open team's project 30. The route stays on the dashboard
            // and the same message shows.
            Link("ae://31/306/edit", "//dashboard?fromProjSelectionWindow=1&includeAdhocs=1", "The link is not for the current project");
            PhoneScreen.Answer("OK");
        }
    }
}
