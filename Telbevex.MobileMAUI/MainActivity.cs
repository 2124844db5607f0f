/*
 * Android entry activity that takes app links into the MAUI shell and passes activity results to
 * MSAL. Launch intents and later link intents both go through HandleDeeplinking. It parses the URL
 * into an AELink and checks that the link belongs to the loaded project. It then navigates by the
 * link's context to activity details, an object view, the dashboard search tab or an ad hoc
 * template. A link for another project, or a search term that is too short, ends in an alert on
 * the current page's view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Microsoft.Identity.Client;
using System;

namespace Telbevex.MobileMAUI;

using Telbevex.Base;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Pages.Dashboard4;
using Telbevex.MobileMAUI.Views.Search;


/// <summary>
/// SingleTop keeps one instance on top of the stack, so a link that arrives while the activity is
/// shown comes through OnNewIntent instead of creating a new activity. The listed configuration
/// changes do not recreate the activity.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true,
 LaunchMode = LaunchMode.SingleTop, 
 Exported = true,
 ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
[IntentFilter(new[] { Intent.ActionView }, 
    DataScheme = "ae",
    Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, 
    AutoVerify = true)]

public class MainActivity : MauiAppCompatActivity
{

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        // Hands the result to MSAL so that an interactive sign-in started through MauiAuth can
        // complete.
        AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
    }


    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Covers a cold start from a link, where the launching intent carries the URL.
        HandleDeeplinking(Intent);
    }

    protected override void OnNewIntent(Intent intent)
    {
        base.OnNewIntent(intent);

       
        // The new intent is passed in directly because base.OnNewIntent does not replace the
        // activity's Intent property.
        HandleDeeplinking(intent);
    }

    private async void HandleDeeplinking(Intent intent)
    {

        var action = intent.Action;
        var deeplink_url = intent.DataString;
        // Only view intents with a non-blank data string are handled; other launches, such as from
        // the launcher icon, do nothing here.
        if (Intent.ActionView == action && !string.IsNullOrWhiteSpace(deeplink_url))
        {   
            AELink lnk = new AELink(deeplink_url);
            if(!(lnk is null))
            {
                App app = (App)Microsoft.Maui.Controls.Application.Current;

                AppShell shell = app.MainPage as AppShell;

                BasePage_VM page_vm = shell.CurrentPage.BindingContext as BasePage_VM;

                // confirm we are in the correct project for this link 
                if (app.telbevexCaptu is not null && app.telbevexCaptu.project is not null && app.telbevexCaptu.project.id == lnk.proj_id)
                { 

                    // all good, lets go to the link object
                    switch (lnk.context)
                    {               
                        case AELink.Contexts.ActivityDetails: // the id will be an actid
                        case AELink.Contexts.edit:
                            await Navigate.ActivityDetails(lnk.id);
                            break;

                        case AELink.Contexts.xobj_view: // the id will be an xobid
                            await Navigate.ActivityDetails_XObj(lnk.id);
                            break;

                        case AELink.Contexts.search: // the target asset is in lnk.stringparam
                                                     //go to Search View, then run a search 

                            await Navigate.Dashboard();

                            UserDashboard4_VM dash_vm = shell.CurrentPage.BindingContext as UserDashboard4_VM;
                            // The dashboard's binding context is read only after
                            // Navigate.Dashboard completes. The tab whose context is
                            // SearchForAssetItem is then selected before its search view model is
                            // used.
                            await dash_vm.SelectAndLoadTab( dash_vm.TabPages.First(x => ((UserDashboardItem_VM)x).Context == UserDashboard4_VM.Contexts.SearchForAssetItem), false);

                            SearchView_VM sr = dash_vm.vm_Search;
                            // A search term needs more than three characters. stringparam is
                            // preferred; otherwise the id as text is used. For example, id 1234
                            // gives "1234" and is searched, while 123 shows the alert.
                            if (!(lnk.stringparam is null) && lnk.stringparam.Length > 3)
                            {
                                await OpenPopup.SearchResults(dash_vm, sr, lnk.stringparam, false);
                            }
                            else if (lnk.id.ToString().Length > 3)
                            {
                                await OpenPopup.SearchResults(dash_vm, sr, lnk.id.ToString(),false);
                            }
                            else
                                await page_vm.DisplayAlert("Error", "Invalid search criteria.", "OK");
                            break;

                        case AELink.Contexts.adhoc: // the adhoc template is in lnk.id
                            
                            await Navigate.ActivityDetails_Adhoc(lnk.id,0);

                            break;
                    }
                }
                else
                {
                    await page_vm.DisplayAlert("Error", "The link is not for the current project", "OK");
                }



            }      
        }
    } 
}
