using System;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics.Text;
using Mopups.Pages;
using Mopups.Services;

namespace Telbevex.MobileMAUI.Pages.OpeningPages;

public partial class SelectTeamPage : global::Microsoft.Maui.Controls.ContentPage
{
	public SelectTeamPage()
	{
		this.InitializeComponent();

		App app = (App)App.Current;
		this.BindingContext = new SelectTeam_VM(app.pipeTelbevex.debugConstants.Mobile_SelectTeam);
	}

	protected async void SelectTeam_Tapped(System.Object sender, System.EventArgs e)
	{
		var view = sender;
		if (view is Views.GlyphSelectTeamButton glyphbtn)
		{
			var obj = glyphbtn.BindingContext;

			if (obj != null && obj is SelectTeamItem_VM vm)
			{
				if (vm.team_user.rtB == Base.Rel.Rel_Parent_User.enStatus.ACTIVE)
				{
					await AppWorkflows.OpenDashboard.FromTeamSelection((SelectTeam_VM)this.BindingContext, vm.captu);
				}
			}
		}
	}

	async void Tool_ApplyToTeam_Clicked(object sender, EventArgs e)
	{
		await AppWorkflows.OpenPopup.ApplyToTeam((SelectTeam_VM)this.BindingContext);
	}

	async void Tool_Refresh_Clicked(object sender, EventArgs e)
	{
		if (this.BindingContext == null || (this.BindingContext is SelectTeam_VM) == false) return;
		await ((SelectTeam_VM)this.BindingContext).Refresh();
	}

	async void Tool_RemoveAccount_Clicked(object sender, EventArgs e)
	{
		var vm = (SelectTeam_VM)this.BindingContext;
		if (!await DisplayAlert("Remove Account", "Remove your account and leave all your teams? This cannot be undone.", "Remove", "Cancel")) return;
		try
		{
			vm.Update_Busy_Status(true, "Removing account...");
			await TrafficRouter.MobileTelbevex.DeleteMyAccount.Go(((App)App.Current).pipeTelbevex);
			vm.Update_Busy_Status(false);
			await vm.SignOut();
		}
		catch (Exception ex)
		{
			await vm.UnhandledPageExceptionEncountered_X(ex);
		}
	}

	async void Tool_SignOut_Clicked(object sender, EventArgs e)
	{
		await ((SelectTeam_VM)this.BindingContext).SignOut();
	}

	async void Tool_TravelMode_Clicked(object sender, EventArgs e)
	{
		await AppWorkflows.OpenPopup.TravelMode((SelectTeam_VM)this.BindingContext);
	}
}
