using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views;

namespace Telbevex.MobileMAUI.Popups;

/// <summary>
/// Base of a popup's view model: knows the page (and view) that opened it, closes the popup and reports back to them.
/// </summary>
public class BasePopupPage_VM : Base_VM
{
    public BasePage_VM parentPage_vm { get; private set; }

    public BaseView_VM parentView_vm { get; private set; }

    /// <summary>The page menu item tapped (page menu popup).</summary>
    public BaseTabItem_VM pageMenuItem { get; set; }

    public bool WasOkTapped { get; set; }

    /// <summary>
    /// A null parent page turns debug constants off.
    /// </summary>
    public BasePopupPage_VM(BasePage_VM parentPage_vm, BaseView_VM parentView_vm) : base(parentPage_vm?.DebugConstantEnabled ?? false)
    {
        this.parentPage_vm = parentPage_vm;
        this.parentView_vm = parentView_vm;
    }

    public void SetParentPage(BasePage_VM parentPage_vm)
    {
        this.parentPage_vm = parentPage_vm;
    }

    /// <summary>Closes the popup, then hands this view model to the view, else the page, that opened it.</summary>
    public async Task PopupCallback(string reason)
    {
        Log(reason);
        // The popup is popped before the callback, so the opener handles the result with the popup
        // already closed.
        await Module1.popupNavigation.PopAsync();
        // A parent view takes precedence. The page is told only when no view opened the popup, and
        // when neither exists nothing is called.
        if (parentView_vm != null)
            await parentView_vm.PopupCallback(this);
        else if (parentPage_vm != null)
            await parentPage_vm.PopupCallback(this);
    }
}
