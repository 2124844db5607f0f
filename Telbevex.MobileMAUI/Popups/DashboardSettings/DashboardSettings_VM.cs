/*
 * Backs the completed-activities switch of the dashboard settings popup. Load copies App's current
 * value in. SaveToDevice writes it back to App and to SecureStorage, where SplashPage_VM reads it
 * at the next start.
 */
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Popups.DashboardSettings;

/// <summary>
/// The dashboard settings popup: whether completed activities are shown, kept on the device.
/// </summary>
public class DashboardSettings_VM : BasePopupPage_VM
{
    private bool _ShowCompletedActivities;

    public bool ShowCompletedActivities { set { _ShowCompletedActivities = value; RaisePropertyChanged("ShowCompletedActivities"); } get { return _ShowCompletedActivities; } }

    public DashboardSettings_VM(BasePage_VM parentPage_vm) : base(parentPage_vm, null)
    {
    }

    public void Load()
    {
        ShowCompletedActivities = ((App)Application.Current).ShowCompletedActivities;
    }

    public async Task SaveToDevice()
    {
        ((App)Application.Current).ShowCompletedActivities = ShowCompletedActivities;
        // Stored as "1" or "0" because sign-in treats only "1" as true.
        await SecureStorage.SetAsync(Module1.SecureStorage_ShowCompletedActivities, ShowCompletedActivities ? "1" : "0");
        Update_Busy_Status(false);
    }
}
