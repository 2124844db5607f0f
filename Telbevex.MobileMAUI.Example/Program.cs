// Starts the Telbevex app as Android would: MainApplication creates the app, MainActivity is created with the launch
// intent (an ae:// link when one is given; `link <url>` at the prompt hands one to OnNewIntent), then the phone's screen is shown on the console and read commands from it.
// Settings: --appdata <folder> or TELBEVEX_APPDATA (the app's data folder), --api <address> or TELBEVEX_API (the master server).
using Android.App;
using Android.Content;
using Android.Runtime;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI;

string Option(string name, string variable)
{
    var i = Array.IndexOf(args, name);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
}

var appData = Option("--appdata", "TELBEVEX_APPDATA");
if (!string.IsNullOrEmpty(appData))
    Environment.SetEnvironmentVariable("TELBEVEX_APPDATA", Path.GetFullPath(appData));
var api = Option("--api", "TELBEVEX_API");
var link = args.FirstOrDefault(a => a.StartsWith("ae://", StringComparison.OrdinalIgnoreCase));

PhoneScreen.Run(() =>
{
    if (api != null)
        SecureStorage.SetAsync(Module1.SecureStorage_ApiValue, api).Wait();

    var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
    application.OnCreate();

    var activity = new MainActivity
    {
        Intent = link != null ? new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)) : new Intent(Intent.ActionMain)
    };
    new Instrumentation().CallActivityOnCreate(activity, null);
    // a link typed at the prompt ("link ae://...") reaches the running activity as Android hands it: OnNewIntent
    PhoneScreen.Commands["link"] = url => new Instrumentation().CallActivityOnNewIntent(activity, new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
});
