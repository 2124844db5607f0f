/*
 * Popup page where the user picks a default, light or dark theme, or cancels. Each handler casts
 * BindingContext to CurrentAppTheme_VM, so that view model must be set before any tap. A choice
 * awaits SetTheme, sets WasOkTapped, then calls PopupCallback with a message naming this class.
 */
using Microsoft.Maui.ApplicationModel;

namespace Telbevex.MobileMAUI.Popups.CurrentAppTheme;

public partial class CurrentAppThemePopup : Mopups.Pages.PopupPage
{
    public CurrentAppThemePopup()
    {
        InitializeComponent();
    }

    private async void Default_Tapped(object sender, EventArgs e)
    {
        // The default option passes AppTheme.Unspecified.
        await Btn_Tapped(AppTheme.Unspecified);
    }

    private async void Light_Tapped(object sender, EventArgs e)
    {
        await Btn_Tapped(AppTheme.Light);
    }

    private async void Dark_Tapped(object sender, EventArgs e)
    {
        await Btn_Tapped(AppTheme.Dark);
    }

    async Task Btn_Tapped(AppTheme theme)
    {
        var page_vm = (CurrentAppTheme_VM)BindingContext;
        await page_vm.SetTheme(theme);
        // Set before PopupCallback so the callback can read the flag.
        page_vm.WasOkTapped = true;
        await page_vm.PopupCallback(GetType().Name + " ok tapped");
    }

    private async void Cancel_Tapped(object sender, EventArgs e)
    {
        var page_vm = (CurrentAppTheme_VM)BindingContext;
        // Cancel leaves the theme as it is and only reports the outcome.
        page_vm.WasOkTapped = false;
        await page_vm.PopupCallback(GetType().Name + " cancel tapped");
    }
}
