/*
 * Opens each of the app's popups in the same way: build a view model tied to the calling page,
 * prepare it where needed, set it as the BindingContext of a new popup page, and push that page
 * onto the shared Module1.popupNavigation stack. Most popups get a fresh view model on every call,
 * while Uploads reuses the one uploader held by the App object.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Telbevex.MobileMAUI.Popups;
using Telbevex.MobileMAUI.Popups.ApplyToTeam;
using Telbevex.MobileMAUI.Popups.BarcodeScan;
using Telbevex.MobileMAUI.Popups.CurrentAppTheme;
using Telbevex.MobileMAUI.Popups.DashboardSettings;
using Telbevex.MobileMAUI.Popups.FileAttachment;
using Telbevex.MobileMAUI.Popups.PageMenu;
using Telbevex.MobileMAUI.Popups.SearchResults;
using Telbevex.MobileMAUI.Popups.Success;
using Telbevex.MobileMAUI.Popups.TravelModeOptions;
using Telbevex.MobileMAUI.Popups.Upload;
using Telbevex.MobileMAUI.Views.Attachments;

namespace Telbevex.MobileMAUI.AppWorkflows;

public static class OpenPopup
{
    public static async Task ApplyToTeam(Pages.BasePage_VM callingPage_vm)
    {
        var vm = new ApplyToTeamPopup_VM(callingPage_vm);
        var page = new ApplyToTeamPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
        
    /// <summary>
    /// The popup appears only if the camera is available. LoadAsync is awaited so that
    /// CameraEnabled is set before the check. If it is false, the method returns without showing
    /// anything and without telling the caller.
    /// </summary>
    public static async Task BarcodeScan(Pages.BasePage_VM callingPage_vm, Views.BaseView_VM parentView_vm)
    {
        var vm = new BarcodeScan_VM(callingPage_vm, parentView_vm);
        await vm.LoadAsync();
        if (vm.CameraEnabled)
        {
            var page = new BarcodeScanPopup { BindingContext = vm };
            await Module1.popupNavigation.PushAsync(page);
        }
    }
        
    public static async Task CurrentAppTheme(Pages.BasePage_VM callingPage_vm)
    {
        var vm = new CurrentAppTheme_VM(callingPage_vm);
        var page = new CurrentAppThemePopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
    
    /// <summary>
    /// Load runs synchronously before binding, so the popup's first binding pass already sees the
    /// loaded settings.
    /// </summary>
    public static async Task DashboardSettings(Pages.BasePage_VM callingPage_vm)
    {
        var vm = new DashboardSettings_VM(callingPage_vm);
        vm.Load();
        var page = new DashboardSettingsPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
        
    public static async Task FileAttachment(Pages.BasePage_VM callingPage_vm, FileAttachment_VM file)
    {
        var vm = new FileAttachmentPopup_VM(callingPage_vm, file);
        vm.File.InitAsync();
        var page = new FileAttachmentPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
        
    /// <summary>
    /// The calling page's MenuAboutToOpen is awaited before the menu view model is built, so the
    /// page can update its state before the menu reads it.
    /// </summary>
    public static async Task PageMenu(Pages.BasePage_VM callingPage_vm)
    {
        await callingPage_vm.MenuAboutToOpen();
        var vm = new BasePopupPage_VM(callingPage_vm, null);
        var page = new PageMenuPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
        
    public static async Task SearchResults(Pages.BasePage_VM callingPage_vm, Views.BaseView_VM parentView_vm, string query, bool isFromRaiseAdhocActivity)
    {
        var vm = new SearchResults_VM(callingPage_vm, parentView_vm, query, isFromRaiseAdhocActivity);
        vm.LoadAsync();
        var page = new SearchResultsPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }

    public static async Task Success(Pages.BasePage_VM callingPage_vm)
    {
        var vm = new BasePopupPage_VM(callingPage_vm, null);
        var page = new SuccessPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
    
    /// <summary>
    /// As with DashboardSettings, the options are loaded before the page is bound.
    /// </summary>
    public static async Task TravelMode(Pages.BasePage_VM callingPage_vm)
    {
        var vm = new TravelModePopup_VM(callingPage_vm);
        vm.Load();
        var page = new TravelModeOptionsPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
    
    /// <summary>
    /// Uploads reuses the App's single Uploader instead of creating a new view model. SetParentPage
    /// points it at the current caller on every call. The cast assumes Application.Current is this
    /// app's App class; any other type throws InvalidCastException.
    /// </summary>
    public static async Task Uploads(Pages.BasePage_VM callingPage_vm)
    {
        var vm = ((App)Application.Current).Uploader;
        vm.SetParentPage(callingPage_vm);
        var page = new UploadPopup { BindingContext = vm };
        await Module1.popupNavigation.PushAsync(page);
    }
}
