/*
 * Lets the user report an error to support or go back: the view model is taken from the binding
 * context, the page's call info and the app's debug logs are sent through the app's pipe, the
 * outcome is shown in an alert, and the app then goes to the splash page.
 */
using System;
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views
{
    public partial class PageErrorView : ContentView
    {
        public PageErrorView()
        {
            InitializeComponent();
        }

        async private void Tool_SendError_Tapped(object sender, EventArgs e)
        {
            App app = (App)Application.Current;

            BasePage_VM page_vm = null;

            object bc = this.BindingContext;

            // A nested view's model is replaced by its parent page's model.
            if (bc is BasePage_VM)
            {
                page_vm = (BasePage_VM)bc;
            }
            else if (bc is BaseView_VM)
            {
                page_vm = ((BaseView_VM)bc).parentPage_vm;
            }

            bool success = false;

            if (page_vm != null)
            {
                success = await new TrafficRouter.MobileTelbevex.ErrorForSupportRoute(app.pipeTelbevex, page_vm.CallInfo, app.DebugLogs).Go(false);
            }

            if (success)
            {
                await page_vm.DisplayAlert("Success", "Support has been successfully notified.", "OK");
            }
            else if (page_vm != null)
            {
                await page_vm.DisplayAlert("We Tried", "Unfortunately we couldn't automatically send details to Support at this time.", "OK");
            }

            // Runs whatever the outcome.
            await AppWorkflows.Navigate.Splash();

        }
	
        async private void Tool_Back_Tapped(object sender, EventArgs e)
        {
            await AppWorkflows.Navigate.GoBack();
        }
	}
}
