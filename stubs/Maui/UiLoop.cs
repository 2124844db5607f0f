// Stands in for the phone's UI thread (Android's main looper): one thread running posted work in order, with a
// SynchronizationContext so the app's awaits come back to it, and an idle hook that redraws the screen.
using System.Collections.Concurrent;

namespace Microsoft.Maui.StandIn;

public sealed class UiLoop : SynchronizationContext
{
    static readonly BlockingCollection<Action> queue = new();
    static Thread thread;
    static volatile bool stopping;
    internal static event Action Idle;
    static volatile int idles;
    internal static event Action<Exception> Crashed;

    /// <summary>True on the loop's thread, or anywhere while no loop runs (plain tests).</summary>
    public static bool IsUiThread => thread == null || Thread.CurrentThread == thread;
    public static bool Running => thread != null;

    public static void Post(Action action) => queue.Add(action);
    public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
    public override void Send(SendOrPostCallback d, object state) { if (IsUiThread) d(state); else Invoke(() => d(state)); }

    /// <summary>Runs the action on the loop and waits for it (not for the async work it starts).</summary>
    public static void Invoke(Action action)
    {
        if (IsUiThread) { action(); return; }
        var done = new ManualResetEventSlim();
        Exception error = null;
        Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
        done.Wait();
        if (error != null) throw new AggregateException(error);
    }

    /// <summary>Runs the loop on the calling thread until Stop; the first action is run first.</summary>
    public static void Run(Action first = null)
    {
        thread = Thread.CurrentThread;
        stopping = false;
        SetSynchronizationContext(new UiLoop());
        if (first != null) Post(first);
        while (!stopping)
        {
            try
            {
                if (!queue.TryTake(out var work, 120)) { try { Idle?.Invoke(); } finally { idles++; } if (!queue.TryTake(out work, Timeout.Infinite)) break; }
                work();
            }
            catch (Exception e) { Crashed?.Invoke(e); }
        }
        thread = null;
        SetSynchronizationContext(null);
    }

    /// <summary>Starts the loop on a thread of its own (for tests) and returns once it runs; when it runs already, runs first on it.</summary>
    public static void Start(Action first = null)
    {
        if (Running) { if (first != null) Invoke(first); return; }
        var started = new ManualResetEventSlim();
        var t = new Thread(() => Run(() => { started.Set(); first?.Invoke(); })) { IsBackground = true, Name = "phone UI" };
        t.Start();
        started.Wait();
    }

    /// <summary>Runs the action on the loop, then waits until the loop has had nothing to do for a moment.</summary>
    public static void InvokeAndSettle(Action action)
    {
        int n = idles;
        Invoke(action);
        while (idles == n && Running) Thread.Sleep(10);
    }

    public static void Stop() { stopping = true; Post(() => { }); }
}
