/*
 * Records on the bound view model whether OK or cancel was tapped; OK also shows a busy message
 * and saves to the device before both report back through the model's popup callback.
 */
using Mopups.Pages;

namespace Telbevex.MobileMAUI.Popups.DashboardSettings;
public partial class DashboardSettingsPopup : PopupPage
{
    public DashboardSettingsPopup()
    {
        InitializeComponent();
    }

	async void Cancel_Tapped(object sender, System.EventArgs e)
	{
		DashboardSettings_VM vm = (DashboardSettings_VM) BindingContext;
		vm.WasOkTapped = false;
		await vm.PopupCallback($"{this.GetType().Name} cancel tapped");
	}


	async void Ok_Tapped(object sender, System.EventArgs e)
	{
		DashboardSettings_VM vm = (DashboardSettings_VM) BindingContext;
		vm.WasOkTapped = true;
		vm.Update_Busy_Status(true, "Saving...");
		// Awaited first so the callback runs only after saving ends.
		await vm.SaveToDevice();
		await vm.PopupCallback($"{this.GetType().Name} ok tapped");
	}
}
