using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Popups;
using Microsoft.Maui.ApplicationModel;

namespace Telbevex.MobileMAUI.Views;

/// <summary>
/// Base for view models of views hosted in a page. It keeps the parent page for alerts and error
/// reporting.
/// </summary>
public class BaseView_VM : Base_VM
{
    #region INotifyPropertyChanged_Fields
    private bool _IsLoaded;

    private bool _IsValid = true; // property starts as true

    private bool _IsVisible;

    #endregion
    #region INotifyPropertyChanged_Properties

    public bool IsLoaded { set { _IsLoaded = value; RaisePropertyChanged("IsLoaded"); } get { return _IsLoaded; } }

    public bool IsValid { set { _IsValid = value; RaisePropertyChanged("IsValid"); } get { return _IsValid; } }

    public bool IsVisible { set { _IsVisible = value; RaisePropertyChanged("IsVisible"); } get { return _IsVisible; } }

    #endregion

    public BasePage_VM parentPage_vm { get; private set; }

    /// <summary>
    /// All pages are classes, so can simply pass a reference of themselves to the view so the view knows who to call when events happen that require child page (view) -> parent page.
    /// </summary>
    /// <param name="parentPage_vm"></param>
    /// 
    public BaseView_VM(BasePage_VM parentPage_vm) : base(parentPage_vm?.DebugConstantEnabled ?? false)
    {
        this.parentPage_vm = parentPage_vm;
        // Every view starts busy, and derived classes must clear it. Because the call is virtual,
        // derived overrides run before their own constructors.
        this.Update_Busy_Status(true, "Initialising...");
    }

    public override void ResetOnMainThread()
    {
        base.ResetOnMainThread();

        IsLoaded = false;
        // Back to the field's initial value of true.
        IsValid = true;
        IsVisible = false;
    }

    //=============================================================================================
    /// <summary>
    /// Task(popupPage_VM) (where popupPage_VM is a Base_popup instantiation) will return results which will be handled in this method
    /// </summary>
    /// <param name="popupPage_VM"></param>
    /// 

    public virtual async Task PopupCallback(BasePopupPage_VM popupPage_VM)
    {
    }

    //=============================================================================================
    public void SetParentPage(BasePage_VM parentPage_vm)
    {
        this.parentPage_vm = parentPage_vm;
    }

    //=============================================================================================
    public async Task UnhandledViewExceptionEncountered_X(Exception ex)
    {
        if (parentPage_vm is not null)
        {
            await parentPage_vm.UnhandledPageExceptionEncountered_X(ex);
        }
        if (MainThread.IsMainThread)
            ResetOnMainThread();
        else
            MainThread.BeginInvokeOnMainThread(ResetOnMainThread);
    }
    //=============================================================================================

}
