/*
 * Shared page view-model behaviour: a bindable title, menu flag and error state, plus the page
 * menu, alerts and sign-out. Routes report through PageHasReceivedCallInfo and uncaught exceptions
 * through UnhandledPageExceptionEncountered_X; both fill ErrorMessage and ErrorWasNetworkRelated,
 * then set ErrorEncountered and clear the busy state. The menu popup calls MenuAboutToOpen to
 * rebuild PageMenuItems through LoadMenu, and on closing, PopupCallback acts on the chosen item by
 * its text.
 */
using System.Collections.ObjectModel;
using Telbevex.Base;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Popups;
using Telbevex.MobileMAUI.Views;
using Telbevex.TrafficRouter.Base;

namespace Telbevex.MobileMAUI.Pages;

/// <summary>
/// Base of every page's view model: title and menu for the AppShell title view, alerts, the call info of the page's routes and the error that PageErrorView shows.
/// </summary>
public class BasePage_VM : Base_VM
{
    /// <summary>
    /// Menu texts double as the keys matched in MenuItemClicked, so changing a text here changes
    /// what matches.
    /// </summary>
    public const string FUNC_AppInfo = "App information";
    public const string FUNC_Refresh = "Refresh";
    public const string FUNC_ReleaseNotes = "Release notes";
    public const string FUNC_SignOut = "Sign out";
    public const string FUNC_ToggleDarkMode = "Toggle light/dark mode";

    #region INotifyPropertyChanged_Fields
    private string _Title;
    private bool _HasMenu;
    private TrafficRouterCallInfo _CallInfo;
    private bool _ErrorEncountered;
    private string _ErrorMessage;
    private bool _ErrorWasNetworkRelated;
    #endregion

    #region INotifyPropertyChanged_Properties
    public string Title { set { _Title = value; RaisePropertyChanged("Title"); } get { return _Title; } }

    public bool HasMenu { set { _HasMenu = value; RaisePropertyChanged("HasMenu"); } get { return _HasMenu; } }

    public TrafficRouterCallInfo CallInfo { set { _CallInfo = value; RaisePropertyChanged("CallInfo"); } get { return _CallInfo; } }

    public bool ErrorEncountered { set { _ErrorEncountered = value; RaisePropertyChanged("ErrorEncountered"); } get { return _ErrorEncountered; } }

    public string ErrorMessage { set { _ErrorMessage = value; RaisePropertyChanged("ErrorMessage"); } get { return _ErrorMessage; } }

    public bool ErrorWasNetworkRelated { set { _ErrorWasNetworkRelated = value; RaisePropertyChanged("ErrorWasNetworkRelated"); } get { return _ErrorWasNetworkRelated; } }
    #endregion

    /// <summary>
    /// Holds groups of menu items, each a BaseTabItemList_VM with its own items.
    /// </summary>
    public ObservableCollection<BaseTabItemList_VM> PageMenuItems { get; set; } = new ObservableCollection<BaseTabItemList_VM>();

    /// <summary>True in travel mode or when the network is down.</summary>
    public bool IsOffline { get { return ((App)Application.Current).IsOffline; } }

    public BasePage_VM(bool debugConstantEnabled) : base(debugConstantEnabled)
    {
    }

    /// <summary>
    /// Returns the page to an idle state with no error and an empty menu.
    /// </summary>
    public override void ResetOnMainThread()
    {
        base.ResetOnMainThread();
        CallInfo = null;
        ErrorEncountered = false;
        ErrorMessage = "";
        ErrorWasNetworkRelated = false;
        PageMenuItems.Clear();
    }

    public Task DisplayAlert(string title, string message, string cancel)
    {
        // The alert is always shown from the main thread, whatever thread calls.
        return MainThread.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(title, message, cancel));
    }

    /// <summary>
    /// A route has answered: keep its call info, and when it met an exception show the page's error (network errors apart).
    /// </summary>
    public void PageHasReceivedCallInfo(PipelineBase pipe, TrafficRouterCallInfo callinfo)
    {
        // Stored even when the call succeeded; with no call info or no exception, nothing else
        // changes.
        CallInfo = callinfo;
        if (callinfo == null || !callinfo.exceptionEncountered)
            return;

        var msgs = string.Join(Environment.NewLine, callinfo.msgs);
        Log($"{pipe?.GetType().Name} call '{callinfo.caller}' failed: {msgs}");
        // Network-related when the messages mention an HTTP, socket or cancelled-task exception,
        // or when the app reports itself offline.
        ErrorWasNetworkRelated = msgs.Contains("HttpRequestException") || msgs.Contains("SocketException") || msgs.Contains("TaskCanceledException") || !((App)Application.Current).IsOnline();
        // Uses the last message starting "Error: ", cut to its first line. For example, messages
        // "Calling" and "Error: timeout" with a stack trace on the next line give "Error:
        // timeout". Without such a message, the whole call info text is used.
        ErrorMessage = callinfo.msgs.LastOrDefault(x => x.StartsWith("Error: "))?.Split(Environment.NewLine)[0] ?? callinfo.ToString();
        // Set after the message and network flag, so the error view finds them already filled in.
        ErrorEncountered = true;
        Update_Busy_Status(false);
    }

    public async Task UnhandledPageExceptionEncountered_X(Exception ex)
    {
        Log("Unhandled exception: " + ex);
        // Only an HttpRequestException itself counts as a network error here, and its message is
        // shown as is.
        ErrorWasNetworkRelated = ex is HttpRequestException;
        ErrorMessage = ex.Message;
        ErrorEncountered = true;
        Update_Busy_Status(false);
    }

    /// <summary>Asks the shown page to lay out again once the current work on the main thread is done.</summary>
    public void InvalidateMeasureInBackground()
    {
        // An empty property name tells bindings that every property changed.
        MainThread.BeginInvokeOnMainThread(() => RaisePropertyChanged(string.Empty));
    }

    #region Page menu
    /// <summary>Called before the page menu popup opens: rebuilds the menu.</summary>
    public async Task MenuAboutToOpen()
    {
        // Cleared first so that reopening the menu does not add the group twice.
        PageMenuItems.Clear();
        LoadMenu();
    }

    protected virtual void LoadMenu()
    {
        // One group, "Menu", with four items; a subclass overrides this method to change it.
        var main = new BaseTabItemList_VM("Menu");
        main.PageMenuItems.Add(new BaseTabItem_VM(FUNC_ToggleDarkMode, true));
        main.PageMenuItems.Add(new BaseTabItem_VM(FUNC_ReleaseNotes, true));
        main.PageMenuItems.Add(new BaseTabItem_VM(FUNC_AppInfo, true));
        main.PageMenuItems.Add(new BaseTabItem_VM(FUNC_SignOut, true));
        PageMenuItems.Add(main);
    }

    /// <summary>A popup opened by this page has closed.</summary>
    public virtual async Task PopupCallback(BasePopupPage_VM popupPage_VM)
    {
        // Acts only when OK was tapped and a menu item was chosen; other popups pass through.
        if (popupPage_VM.WasOkTapped && popupPage_VM.pageMenuItem != null)
            await MenuItemClicked(popupPage_VM);
    }

    protected virtual async Task MenuItemClicked(BasePopupPage_VM popupPage_VM)
    {
        var app = (App)Application.Current;
        // Matched by the item's text; any text not listed here does nothing.
        switch (popupPage_VM.pageMenuItem.Text)
        {
            case FUNC_ToggleDarkMode:
                await OpenPopup.CurrentAppTheme(this);
                break;
            case FUNC_ReleaseNotes:
                await DisplayAlert("Release Notes", $"Version {AppInfo.Current.VersionString} (build {app.BuildNumber}).", "Ok");
                break;
            case FUNC_AppInfo:
                await DisplayAlert("App Information", $"{AppInfo.Current.Name} {AppInfo.Current.VersionString} (build {app.BuildNumber}){Environment.NewLine}User: {app.pipeTelbevex?.currentUser?.D}{Environment.NewLine}{OpenDashboard.GetDeviceInfo()}", "Ok");
                break;
            case FUNC_SignOut:
                await SignOut();
                break;
        }
    }

    /// <summary>Signs the user out and goes back to splash, which signs in again.</summary>
    public async Task SignOut()
    {
        var app = (App)Application.Current;
        // Signs out of the pipe when there is one, then drops it before going back to splash.
        if (app.pipeTelbevex != null)
            await app.pipeTelbevex.SignOut();
        app.pipeTelbevex = null;
        await Navigate.Splash();
    }
    #endregion
}
