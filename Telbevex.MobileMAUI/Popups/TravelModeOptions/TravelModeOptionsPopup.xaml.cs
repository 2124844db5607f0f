/*
 * Routes the popup's OK and Cancel taps to its TravelModePopup_VM, recording which was tapped,
 * saving to the device on OK, then invoking the view model's callback with the popup's type name.
 */
using Mopups.Pages;
using Mopups.Services;

namespace Telbevex.MobileMAUI.Popups.TravelModeOptions;

public partial class TravelModeOptionsPopup : PopupPage
{
    public TravelModeOptionsPopup()
    {
        InitializeComponent();
    }

    private async void Cancel_Tapped(object sender, EventArgs e)
    {
        // This cast throws unless BindingContext is a TravelModePopup_VM, so it must be set before
        // any tap.
        TravelModePopup_VM vm = (TravelModePopup_VM)BindingContext;
        vm.WasOkTapped = false;

        await vm.PopupCallback(GetType().Name + " cancel tapped");
    }

    private async void Ok_Tapped(object sender, EventArgs e)
    {
        TravelModePopup_VM vm = (TravelModePopup_VM)BindingContext;
        vm.WasOkTapped = true;

        vm.Update_Busy_Status(true, "Saving...");

        await vm.SaveToDevice();

        // Reached only after SaveToDevice completes; if the save throws, the callback is skipped.
        await vm.PopupCallback(GetType().Name + " ok tapped");
    }
}
