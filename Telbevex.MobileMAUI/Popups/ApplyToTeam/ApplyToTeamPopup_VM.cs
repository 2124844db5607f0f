/*
 * View model behind the apply-to-team popup. Go checks the entered Code locally and sends it to
 * the server only when it passes. It then shows one alert on the parent page for each returned
 * status. An invalid code never reaches the network and gets the same message as a declined
 * request.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Telbevex.Base.Rel;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views;
using Telbevex.TrafficRouter.Base;
using Mopups.Services;
using Mopups;
using Mopups.Pages;
using Mopups.Enums;
using Mopups.Animations;
using Mopups.Interfaces;
using InputKit.Shared.Validations;
using UraniumUI;
using UraniumUI.Material.Controls;
using CommunityToolkit.Maui;


namespace Telbevex.MobileMAUI.Popups.ApplyToTeam;
public partial class ApplyToTeamPopup_VM : BasePopupPage_VM
{
    /// <summary>
    /// The entered activation code; Go reads it once, at its start.
    /// </summary>
    public string Code { get; set; }


    public ApplyToTeamPopup_VM(BasePage_VM parentPage_vm)
        : base(parentPage_vm, null)
    {
        Update_Busy_Status(false);
    }
    /// <summary>
    /// Passes null for both base arguments and, unlike the other constructor, leaves the busy
    /// status untouched.
    /// </summary>
    public ApplyToTeamPopup_VM() : base(null, null)
    {
    }
    public async Task Go()
    {
        var code = this.Code;
        // Busy is set before the check and cleared right after the request, so it spans only the
        // call and not the alert that follows.
        Update_Busy_Status(true);
        // When IsActivationCodeValid rejects the code, the server call is skipped and
        // CodeIsInvalid is used, which leads to the Denied alert.
        var result = Base.Objects.Team.IsActivationCodeValid(code)
            ? await TrafficRouter.MobileTelbevex.ApplyForTeamAccess.Go(((App)App.Current).pipeTelbevex, code)
            : Rel_Parent_User.enStatus.CodeIsInvalid;
        Update_Busy_Status(false);

        // create results popup
        switch (result)
        {
            // The switch has no default, so a status not listed here shows no alert at all.
            case Rel_Parent_User.enStatus.ErrorUnknown:
                await parentPage_vm.DisplayAlert("Error", "Unknown error applying for team access.", "Ok");
                break;
            case Rel_Parent_User.enStatus.RequestedAccess:
                await parentPage_vm.DisplayAlert("Request Sent", "Team access requested successfully.", "Ok");
                break;
            case Rel_Parent_User.enStatus.AccessGranted:
                await parentPage_vm.DisplayAlert("Approved", "Team access is approved.", "Ok");
                break;
            // Declined and invalid-code results share one message, so the user cannot tell them
            // apart.
            case Rel_Parent_User.enStatus.AccessDeclined:
            case Rel_Parent_User.enStatus.CodeIsInvalid:
                await parentPage_vm.DisplayAlert("Denied", "Team access is denied.", "Ok");
                break;
            case Rel_Parent_User.enStatus.RequestForAccessIsPendingApproval:
                await parentPage_vm.DisplayAlert("Request Sent", "Team access requested successfully and is pending approval.", "Ok");
                break;
        }
    }
}
