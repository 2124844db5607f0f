using Android.App;
using Android.Content;
using Android.Runtime;
using Microsoft.AspNetCore.Builder;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.Server;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The app's screen is one per process: every test that drives it is in this collection, so they run one at a time.</summary>
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection { }

    /// <summary>The server replacement and the app, started as the example program starts them (a link may be handed at launch, and later by the command `link <url>`).</summary>
    public sealed class AppSession : IAsyncDisposable
    {
        public WebApplication Server { get; private set; }
        public string BaseUrl { get; private set; }

        /// <param name="appData">the app's data folder (SecureStorage, SQLite) of an earlier start, to start again on it; a new one when null</param>
        /// <param name="serverDown">the server stopped before the app starts (its address stays the app's setting)</param>
        public static async Task<AppSession> StartAsync(string link = null, bool signedIn = true, string appData = null, bool serverDown = false)
        {
            var s = new AppSession();
            (s.Server, s.BaseUrl) = await ServerHost.StartAsync();
            // The server is stopped only after it has started, so its address is known and still
            // stored as the app's setting.
            if (serverDown) await s.Server.StopAsync();
            // Each start gets a fresh temporary data folder unless an earlier one is passed in to
            // start again on it.
            Environment.SetEnvironmentVariable("TELBEVEX_APPDATA", appData ?? Directory.CreateTempSubdirectory("telbevex-app-").FullName);
            PhoneScreen.Start(() =>
            {
                // Both secure-storage values are written before the application object is created,
                // so the app starts already pointed at this server and this user.
                SecureStorage.SetAsync(Module1.SecureStorage_ApiValue, s.BaseUrl).Wait();
                SecureStorage.SetAsync(Module1.SecureStorage_MSALpreviousSignInName, "field.user@telbevex.test").Wait();
                new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
                var intent = link == null ? new Intent(Intent.ActionMain) : new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
                var activity = new MainActivity { Intent = intent };
                // A null saved state makes this a fresh launch.
                new Instrumentation().CallActivityOnCreate(activity, null);
                // Later links reach the same activity as a new intent, as they would on a running
                // phone.
                PhoneScreen.Commands["link"] = url => new Instrumentation().CallActivityOnNewIntent(activity, new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            });
            // The team name appearing is taken as the sign that sign-in finished.
            if (signedIn) Assert.True(PhoneScreen.WaitFor("Electrical Crew", 30000), PhoneScreen.Text);
            return s;
        }

        /// <summary>The app started with its team open and the activity's page shown.</summary>
        public static async Task<AppSession> StartOnActivityAsync(int id)
        {
            var app = await StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("Browse", 30000), PhoneScreen.Text);
            OpenActivity(id);
            return app;
        }

        public static void OpenActivity(int id)
        {
            UiLoop.Invoke(() => Navigate.ActivityDetails(id));
            Assert.True(PhoneScreen.WaitFor("Ref: " + id, 30000), PhoneScreen.Text);
        }

        /// <summary>
        /// View models and Shell are read only on the UI loop.
        /// </summary>
        public static App App() { App app = null; UiLoop.Invoke(() => app = (App)Microsoft.Maui.Controls.Application.Current); return app; }

        /// <summary>The shown activity page's view model.</summary>
        public static ActivityDetails2_VM Page() { ActivityDetails2_VM vm = null; UiLoop.Invoke(() => vm = (ActivityDetails2_VM)Shell.Current.CurrentPage.BindingContext); return vm; }

        /// <summary>Taps, then waits until the page has loaded the tab.</summary>
        public static void TapAndLoad(string button)
        {
            PhoneScreen.Tap(button);
            // Polls every 20 ms until the page leaves its busy state.
            for (bool busy = true; busy; Thread.Sleep(20)) UiLoop.Invoke(() => busy = Page().IsBusy);
        }

        public static string SelectedTab() { string t = null; UiLoop.Invoke(() => t = Page().SelectedTabText); return t; }

        /// <summary>Taps Next until the activity page shows the tab.</summary>
        public static void NextUntil(string tab)
        {
            while (SelectedTab() != tab) TapAndLoad("Next");
        }

        public static bool Until(Func<bool> done, int ms = 20000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!done() && DateTime.UtcNow < end) Thread.Sleep(50);
            // Checks once more after the deadline, so a success that lands at the last moment
            // still counts.
            return done();
        }

        public async ValueTask DisposeAsync()
        {
            // The screen is stopped before the server, so the app makes no calls to a server that
            // is already gone.
            PhoneScreen.Stop();
            await Server.StopAsync();
        }
    }
}
