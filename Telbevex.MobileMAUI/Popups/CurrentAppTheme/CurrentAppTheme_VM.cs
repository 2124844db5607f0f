using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Popups.CurrentAppTheme;

/// <summary>
/// The app theme popup: system default, light or dark, kept on the device.
/// </summary>
public class CurrentAppTheme_VM : BasePopupPage_VM
{
    public CurrentAppTheme_VM(BasePage_VM parentPage_vm) : base(parentPage_vm, null)
    {
    }

    public async Task SetTheme(AppTheme theme)
    {
        Application.Current.UserAppTheme = theme;
        // Saved by enum name; sign-in parses it back with Enum.TryParse to restore the theme.
        await SecureStorage.SetAsync(Module1.SecureStorage_CurrentAppTheme, theme.ToString());
    }
}
