// Stands in for MAUI's app hosting (MauiApp, MauiAppBuilder, UseMauiApp, ConfigureFonts, MauiApplication,
// MauiAppCompatActivity) and the Android types the app's Android part uses (Activity, Application, Intent, Bundle,
// the manifest attributes, Instrumentation to drive an activity's lifecycle from the host program).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Hosting
{
    public interface IFontCollection { IFontCollection AddFont(string filename, string alias = null); }

    public sealed class MauiAppBuilder : IFontCollection
    {
        internal Func<Application> CreateApp;
        internal readonly Dictionary<string, string> Fonts = new();
        /// <summary>
        /// Only records the alias-to-file mapping, without loading or checking any font file,
        /// unlike MAUI, which registers the font for rendering.
        /// </summary>
        public IFontCollection AddFont(string filename, string alias = null) { Fonts[alias ?? filename] = filename; return this; }
        public MauiApp Build() => new(this);
    }

    public sealed class MauiApp
    {
        readonly MauiAppBuilder builder;
        internal MauiApp(MauiAppBuilder builder) => this.builder = builder;
        /// <summary>
        /// useDefaults is ignored.
        /// </summary>
        public static MauiAppBuilder CreateBuilder(bool useDefaults = true) => new();
        /// <summary>Creates the app's Application (its constructor sets Application.Current).</summary>
        internal Application CreateApplication() => builder.CreateApp?.Invoke();
        public IReadOnlyDictionary<string, string> Fonts => builder.Fonts;
    }

    public static class FontsMauiAppBuilderExtensions
    {
        public static MauiAppBuilder ConfigureFonts(this MauiAppBuilder builder, Action<IFontCollection> configureDelegate) { configureDelegate?.Invoke(builder); return builder; }
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application, new() { builder.CreateApp = () => new TApp(); return builder; }
    }
}

namespace Microsoft.Maui
{
    public abstract class MauiApplication : Android.App.Application
    {
        /// <summary>
        /// handle and ownership are ignored.
        /// </summary>
        protected MauiApplication(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) { }
        public static MauiApplication Current { get; private set; }
        public Application Application { get; private set; }
        protected abstract MauiApp CreateMauiApp();
        public override void OnCreate()
        {
            Current = this;
            Application = CreateMauiApp().CreateApplication();
            base.OnCreate();
        }
    }

    public class MauiAppCompatActivity : Android.App.Activity
    {
        /// <summary>Shows the app's window: its page (the Shell at its first route) on the phone's screen.</summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ApplicationModel.Platform.CurrentActivity = this;
            (Application.Current ?? MauiApplication.Current?.Application)?.Start();
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef, TransferGlobalRef }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception e) => Exception = e;
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    /// <summary>Told of the exceptions that reach the phone's UI loop unhandled.</summary>
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
        internal static void Raise(Exception e) => UnhandledExceptionRaiser?.Invoke(null, new RaiseThrowableEventArgs(e));
    }
}

namespace Java.Lang
{
    public class Object { }
    public class Throwable : Exception { }
    public class Thread : Object
    {
        public interface IUncaughtExceptionHandler { void UncaughtException(Thread t, Throwable e); }
        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) => this.text = text;
        public static Uri Parse(string uriString) => new(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public Intent(string action) => Action = action;
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }
        public string Action { get; set; }
        public Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }
    [Flags] public enum ConfigChanges { Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800, Density = 0x1000 }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public class Application
    {
        public virtual void OnCreate() { }
    }

    public class Activity
    {
        public Content.Intent Intent { get; set; }
        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }
        protected virtual void OnNewIntent(Content.Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Content.Intent data) { }
        internal void Create(OS.Bundle b) => OnCreate(b);
        internal void NewIntent(Content.Intent i) => OnNewIntent(i);
    }

    /// <summary>Drives an activity's lifecycle as Android would: the host program's way to start the app's MainActivity.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, OS.Bundle icicle) => activity.Create(icicle);
        /// <summary>
        /// Intent is replaced before OnNewIntent runs, unlike Android, where an activity's Intent
        /// stays the one that started it unless the activity sets it itself.
        /// </summary>
        public void CallActivityOnNewIntent(Activity activity, Content.Intent intent) { activity.Intent = intent; activity.NewIntent(intent); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.LaunchMode LaunchMode { get; set; }
        public bool Exported { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;
        public string[] Actions { get; }
        public string DataScheme { get; set; }
        public string[] Categories { get; set; }
        public bool AutoVerify { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }
}
