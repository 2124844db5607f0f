/*
 * A search box whose code-behind passes each tap to its SearchView_VM, which opens a
 * previous-searches, barcode-scan or search-results popup. When a popup closes, PopupCallback
 * reacts by its view model type. A barcode fills SearchText and starts a search at once, while a
 * previous value only fills SearchText. A confirmed search result navigates by the hit's object
 * type and by the parent page. SearchText and IsFromRaiseAdhocActivity are shared across these
 * steps until ResetOnMainThread clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Popups.SearchResults;
using Telbevex.MobileMAUI.Popups.SelectPreviousValue;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Telbevex.MobileMAUI.Views.RaiseAdhoc;
using Telbevex.MobileMAUI.Pages.Dashboard4;
using Telbevex.Base.External;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Popups;
using Telbevex.MobileMAUI.Popups.BarcodeScan;
using Microsoft.Maui.Controls;
using static Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary.PreviousValueFunctions;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using static Telbevex.MobileMAUI.CommonEnums;

namespace Telbevex.MobileMAUI.Views.Search;
public partial class SearchView : ContentView
{
    public SearchView()
    {
        InitializeComponent();
    }

    private async void BeginSearch_Tapped(object sender, EventArgs e)
    {
        // Taps do nothing until a SearchView_VM is the binding context, so the view can exist
        // before its view model is attached.
        if (BindingContext == null || BindingContext is not SearchView_VM)
            return;
        var vm = BindingContext as SearchView_VM;
        await vm.GoSearch();
    }

    private async void BarcodeScan_Tapped(object sender, EventArgs e)
    {
        if (BindingContext == null || BindingContext is not SearchView_VM)
            return;
        var vm = BindingContext as SearchView_VM;
        await vm.GoScanBarcode();
    }

    private async void PreviousSearches_Tapped(object sender, EventArgs e)
    {
        if (BindingContext == null || BindingContext is not SearchView_VM)
            return;
        var vm = BindingContext as SearchView_VM;
        await vm.GoPreviousValues();
    }
}

/// <summary>
/// Holds the search state, starts the popups and handles their results in PopupCallback.
/// </summary>
public class SearchView_VM : BaseView_VM
{
    private string _SearchText;
    public string SearchText
    {
        get { return _SearchText; }
        set {
            _SearchText = value;
            // Change notification is raised on every set, even when the value is the same.
            RaisePropertyChanged(nameof(SearchText));
        }
    }
    private bool _IsMaxResults;
    public bool IsMaxResults {
        get { return _IsMaxResults; }
        set {
            _IsMaxResults = value;
            RaisePropertyChanged(nameof(IsMaxResults));
        }
    }


    /// <summary>
    /// Starts SearchText as an empty string rather than null.
    /// </summary>
    public SearchView_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
    {
        SearchText = "";
    }

    //this is for xaml view constructor
    public SearchView_VM()
        : base(null)
    {

    }

    /// <summary>
    /// Passed to the results popup and read back from its view model as isFromRaiseAdhocActivity.
    /// It decides whether a hit returns to the activity or opens a details page.
    /// </summary>
    public bool IsFromRaiseAdhocActivity { get; set; }

    public async Task GoPreviousValues()
    {
        var popup = new SelectPreviousValuePopup();
        var vm = new SelectPreviousValue_VM(parentPage_vm, this, TypeOfPreviousValues.SEARCHES);
        popup.BindingContext = vm;
        // Not awaited, so the popup is pushed while its data is still loading.
        vm.LoadAsync(); //fire and forget data load
        await Module1.popupNavigation.PushAsync(popup);
    }

    public async Task GoSearch()
    {
        // Sends the current SearchText and the adhoc flag to the results popup.
        await OpenPopup.SearchResults(parentPage_vm, this, SearchText, IsFromRaiseAdhocActivity);
    }

    public async Task GoScanBarcode()
    {
        await OpenPopup.BarcodeScan(parentPage_vm, this);
    }

    //this is the callback when the popup page is closed...
    public async override Task PopupCallback(BasePopupPage_VM popupPage_VM)
    {
        //from scan barcode result:
        if (popupPage_VM is BarcodeScan_VM)
        {
            var vm = popupPage_VM as BarcodeScan_VM;
            // A null result or an empty raw value leaves SearchText unchanged and starts no
            // search.
            if (vm.Result != null)
                if (vm.Result.RawValue.Length > 0)
                {
                    SearchText = vm.Result.RawValue;
                    await GoSearch(); //autoclick search
                }
        }

        if (popupPage_VM is SelectPreviousValue_VM)
        {
            var vm = popupPage_VM as SelectPreviousValue_VM;
            if (vm.SelectedValue != null)
                if (vm.SelectedValue.Length > 0)
                {
                    // Unlike a barcode, a chosen previous value does not start a search; the user
                    // still taps search.
                    SearchText = vm.SelectedValue;
                }
        }

        if (popupPage_VM is SearchResults_VM)
        {
            var vm = popupPage_VM as SearchResults_VM;

            //widget to detail views:
            if (vm.WasOkTapped)
            {
                // Sets the busy status before the navigation awaits below.
                Update_Busy_Status(true, "Loading...");

                // o1?.A gives null when o1 is null, and null never equals the enum value. In that
                // case neither branch runs and nothing is opened.
                if ((Int32?)vm.TappedItem.o1?.A == (Int32)ObjType.ACTIVITY)
                {
                    await AppWorkflows.Navigate.ActivityDetails(vm.TappedItem.o1.id);
                }
                else if ((Int32?)vm.TappedItem.o1?.A == (Int32)ObjType.FMSM)
                {
                    // Only these four FmsmType values lead anywhere; any other B value does
                    // nothing.
                    if (vm.TappedItem.o1?.B == (Int32)FmsmType.EXECUTION ||
                        vm.TappedItem.o1?.B == (Int32)FmsmType.ANNOUNCEMENT ||
                        vm.TappedItem.o1?.B == (Int32)FmsmType.NEWS ||
                        vm.TappedItem.o1?.B == (Int32)FmsmType.FORM_LEGACY)
                    {
                        //user selected to go to a hit from search results:
                        if (vm.parentPage_vm is UserDashboard4_VM) //indicates the search cell was on dashboard
                        {
                            // Returns to the previous page, passing the hit's id under
                            // ActivityDetails2_VM.KEY_xo.
                            if (vm.isFromRaiseAdhocActivity)
                            {
                                //go back to the activity:
                                await AppWorkflows.Navigate.GoBack(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(ActivityDetails2_VM.KEY_xo, vm.TappedItem.o1.id.ToString()) });
                            }
                            else
                            {
                                // Opens the details page for the tapped object by its id.
                                await AppWorkflows.Navigate.ActivityDetails_XObj(vm.TappedItem.o1.id);
                            }
                        }
                        else if (vm.parentPage_vm is ActivityDetails2_VM)
                        {
                            // Finds the first tab whose view is a RaiseAdhoc_VM and hands it the
                            // tapped object cast to XObj.
                            await (((vm.parentPage_vm as ActivityDetails2_VM).TabPages.FirstOrDefault(x => (x as DetailsTabItem_VM).vm_View is RaiseAdhoc_VM) as DetailsTabItem_VM).vm_View as RaiseAdhoc_VM).SetSelectedXObj((XObj)vm.TappedItem.o1);
                        }
                    }

                }
            }
        }
    }


    /// <summary>
    /// Clears the flags and empties the search text after the base reset, putting the view back to
    /// its starting state.
    /// </summary>
    public override void ResetOnMainThread()
    {
        base.ResetOnMainThread();
        IsFromRaiseAdhocActivity = false;
        IsMaxResults = false;
        SearchText = "";
    }
}
