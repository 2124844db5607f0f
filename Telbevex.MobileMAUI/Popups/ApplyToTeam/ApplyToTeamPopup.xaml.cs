/*
 * Code-behind for a popup whose two buttons record the user's choice on the bound view model and
 * pass it to PopupCallback. The OK path first runs the view model's Go and only then sets
 * WasOkTapped.
 */
using System.Security.Cryptography.X509Certificates;
using Mopups.Pages;
using Mopups.Interfaces;
using Mopups.Services;
using CommunityToolkit.Maui;
using UraniumUI.Material.Controls;

namespace Telbevex.MobileMAUI.Popups.ApplyToTeam;
public partial class ApplyToTeamPopup : PopupPage
{
    #region "1. PRIVATES, LIFETIME"
    public ApplyToTeamPopup()
    {
        InitializeComponent();
    }
    #endregion

    #region "2. BUTTONS"
    async void Cancel_Tapped(object sender, EventArgs e)
    {
        var vm = (BasePopupPage_VM)this.BindingContext;
        vm.WasOkTapped = false;
        await vm.PopupCallback(this.GetType().Name + " cancel tapped");
    }
    async void Ok_Tapped(object sender, EventArgs e)
    {
        // Go is awaited in full, including its result alert, before WasOkTapped is set and the
        // callback runs.
        var vm = (ApplyToTeamPopup_VM)this.BindingContext;

        await vm.Go();

        // This is the same BindingContext cast again; the cast succeeds because
        // ApplyToTeamPopup_VM derives from BasePopupPage_VM.
        var basePopupPage_vm = (BasePopupPage_VM)this.BindingContext;
        basePopupPage_vm.WasOkTapped = true;
        await basePopupPage_vm.PopupCallback(this.GetType().Name + " ok tapped");
    }
    #endregion

}
