using Android.App;
using Android.Content;
using Android.Runtime;
using Microsoft.AspNetCore.Builder;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI;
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
        public static async Task<AppSession> StartAsync(string link = null, bool signedIn = true, string appData = null)
        {
            var s = new AppSession();
            (s.Server, s.BaseUrl) = await ServerHost.StartAsync();
            Environment.SetEnvironmentVariable("TELBEVEX_APPDATA", appData ?? Directory.CreateTempSubdirectory("telbevex-app-").FullName);
            PhoneScreen.Start(() =>
            {
                SecureStorage.SetAsync(Module1.SecureStorage_ApiValue, s.BaseUrl).Wait();
                SecureStorage.SetAsync(Module1.SecureStorage_MSALpreviousSignInName, "field.user@telbevex.test").Wait();
                new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
                var intent = link == null ? new Intent(Intent.ActionMain) : new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
                var activity = new MainActivity { Intent = intent };
                new Instrumentation().CallActivityOnCreate(activity, null);
                PhoneScreen.Commands["link"] = url => new Instrumentation().CallActivityOnNewIntent(activity, new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            });
            if (signedIn) Assert.True(PhoneScreen.WaitFor("Electrical Crew", 30000), PhoneScreen.Text);
            return s;
        }

        public async ValueTask DisposeAsync()
        {
            PhoneScreen.Stop();
            await Server.StopAsync();
        }
    }
}
