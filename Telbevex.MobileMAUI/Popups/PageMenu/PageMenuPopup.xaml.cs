/*
 * Shows a popup of page menu buttons and reports each tap through the BasePopupPage_VM in
 * BindingContext: a button tap stores that button's item and sets WasOkTapped true, cancel sets it
 * false, and both then await PopupCallback with a text naming the popup and the tap.
 */
using Telbevex.MobileMAUI.Views.TravelMode;
using Telbevex.MobileMAUI.Views;

using System.Net.NetworkInformation;

namespace Telbevex.MobileMAUI.Popups.PageMenu;

using Mopups.Services;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using System.Resources;
using Mopups.Interfaces;
using Microsoft.Maui.Controls.Shapes;

public partial class PageMenuPopup : Mopups.Pages.PopupPage
{
    public PageMenuPopup()
    {
        InitializeComponent();
    }

    #region Private Methods

    void Temp()
    {
        ((BasePopupPage_VM)BindingContext).parentPage_vm.PageMenuItems.Clear();
    }

    async void PageMenuItem_Tapped(object sender, System.EventArgs e)
    {
        var vm = (BasePopupPage_VM)BindingContext;

        // The item comes from the tapped button's own BindingContext, so the sender must be a
        // PageMenuButton bound to a BaseTabItem_VM.
        vm.pageMenuItem = (sender as PageMenuButton).BindingContext as BaseTabItem_VM;

        App page = (App)Application.Current;
        vm.WasOkTapped = true;

        await vm.PopupCallback(this.GetType().Name + " pageMenuItem '" + vm.pageMenuItem.Text + "' tapped");
    }

    async void Cancel_Tapped(object sender, System.EventArgs e)
    {
        var vm = (BasePopupPage_VM)BindingContext;

        // The flag is set before the callback so the callback can tell a cancel from an item
        // choice.
        vm.WasOkTapped = false;

        await vm.PopupCallback(this.GetType().Name + " cancel tapped");
    }

    #endregion Private Methods
}
