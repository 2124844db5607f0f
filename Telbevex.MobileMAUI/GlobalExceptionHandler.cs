using System;
using System.Threading.Tasks;

#if __ANDROID__
using Android.Runtime;
using Android.App;
using Android.Content;
using Java.Lang;
using Java.Util;
using static Android.Webkit.WebStorage;
using static Android.Graphics.Paint;
#endif

namespace Telbevex.MobileMAUI;





public static class GlobalExceptionHandler
{
    public static event UnhandledExceptionEventHandler UnhandledException;

    static GlobalExceptionHandler()
    {
        AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
        {
            UnhandledException?.Invoke(sender, args);
        };


        TaskScheduler.UnobservedTaskException += (sender, args) =>
        {
            UnhandledException?.Invoke(sender, new UnhandledExceptionEventArgs(args.Exception, false));
        };

#if __ANDROID__
        global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += (sender, args) =>
        {
            args.Handled = true;
            UnhandledException?.Invoke(sender, new UnhandledExceptionEventArgs(args.Exception, true));
        };
        Java.Lang.Thread.DefaultUncaughtExceptionHandler = new CustomUncaughtExceptionHandler((e) =>
        {
            UnhandledException?.Invoke(null, new UnhandledExceptionEventArgs(e, true));
        });
#endif
    }
}

#if __ANDROID__
public class CustomUncaughtExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
{
    Action<Throwable> st;

    public CustomUncaughtExceptionHandler(Action<Throwable> callback)
    {
        this.st = callback;
    }

    public void UncaughtException(Java.Lang.Thread t, Throwable e)
    {
        st(e);
    }
}
#endif
