/*
 * Popup page whose OK tap flags its view model and reports the tap through the view model's
 * callback.
 */
using Mopups.Pages;

namespace Telbevex.MobileMAUI.Popups.Success;

public partial class SuccessPopup : PopupPage
{
    public SuccessPopup()
    {
        InitializeComponent();
    }

    async void Ok_Tapped(object sender, EventArgs e)
    {
        var vm = (BasePopupPage_VM)BindingContext;
        vm.WasOkTapped = true;
        // The message names the runtime type, e.g. "SuccessPopup ok tapped".
        await vm.PopupCallback(GetType().Name + " ok tapped");
    }
}
