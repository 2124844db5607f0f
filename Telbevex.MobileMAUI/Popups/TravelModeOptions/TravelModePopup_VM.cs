using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Popups.TravelModeOptions;

/// <summary>
/// The travel mode popup: switches travel (offline) mode on or off, kept on the device for the next start.
/// </summary>
public class TravelModePopup_VM : BasePopupPage_VM
{
    private bool _IsTravelModeEnabled;

    public bool IsTravelModeEnabled { set { _IsTravelModeEnabled = value; RaisePropertyChanged("IsTravelModeEnabled"); } get { return _IsTravelModeEnabled; } }

    public TravelModePopup_VM(BasePage_VM parentPage_vm) : base(parentPage_vm, null)
    {
    }

    /// <summary>
    /// Copies the app's current setting, so the popup opens showing the mode in force.
    /// </summary>
    public void Load()
    {
        IsTravelModeEnabled = ((App)Application.Current).IsTravelModeEnabled;
    }

    /// <summary>
    /// changed must be worked out before the app's flag is overwritten. The setting is stored as
    /// "1" or "0". Busy is cleared before navigating, and Splash runs only when the mode really
    /// changed.
    /// </summary>
    public async Task SaveToDevice()
    {
        var changed = ((App)Application.Current).IsTravelModeEnabled != IsTravelModeEnabled;
        ((App)Application.Current).IsTravelModeEnabled = IsTravelModeEnabled;
        await SecureStorage.SetAsync(Module1.SecureStorage_TravelMode, IsTravelModeEnabled ? "1" : "0");
        (Shell.Current as AppShell)?.UpdateTitleView();
        Update_Busy_Status(false);
        if (changed)
            await AppWorkflows.Navigate.Splash(); // the sign-in again, offline or online
    }
}
