using System.ComponentModel;

namespace Telbevex.MobileMAUI;

/// <summary>
/// Base of the app's view models: property change notice, the busy status and caption the loading views bind, and the debug log.
/// </summary>
public class Base_VM : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    private bool _IsBusy;
    private string _IsBusy_Caption = "";

    public bool IsBusy { set { _IsBusy = value; RaisePropertyChanged("IsBusy"); } get { return _IsBusy; } }

    public string IsBusy_Caption { set { _IsBusy_Caption = value; RaisePropertyChanged("IsBusy_Caption"); } get { return _IsBusy_Caption; } }

    public bool DebugConstantEnabled { get; set; }

    public Base_VM(bool debugConstantEnabled)
    {
        DebugConstantEnabled = debugConstantEnabled;
    }

    public void RaisePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual void Update_Busy_Status(bool busy, string caption = "")
    {
        // The caption is set before IsBusy, so a view shown on IsBusy already has the new caption.
        IsBusy_Caption = caption;
        IsBusy = busy;
    }

    public virtual void ResetOnMainThread()
    {
        // Clears both the busy flag and the caption. Navigate.Go calls this on the page being
        // left.
        Update_Busy_Status(false);
    }

    /// <summary>
    /// Adds the message to the app's debug logs (sent to support with an error), and writes it out when debugging is enabled for this view model.
    /// </summary>
    public virtual void Log(string message)
    {
        // Each entry holds the time as HH:mm:ss.fff, the view model's type name and the message.
        // The list is shared across view models and threads, so adds lock on it.
        var logs = (Application.Current as App)?.DebugLogs;
        if (logs != null)
            lock (logs)
                logs.Add(new Tuple<string, string, string>(DateTime.Now.ToString("HH:mm:ss.fff"), GetType().Name, message));
        if (DebugConstantEnabled)
            System.Diagnostics.Debug.WriteLine($"{GetType().Name}: {message}");
    }

    public void Log(Telbevex.Base.TrafficRouterCallInfo callinfo)
    {
        // A null callinfo logs a null message.
        Log(callinfo?.ToString());
    }
}
