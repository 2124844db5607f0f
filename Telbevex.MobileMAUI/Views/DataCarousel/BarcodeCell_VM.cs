/*
 * Holds the text of a barcode data cell. The text is loaded from the stored record and then from
 * any pending changeset value. The user can fill it by scanning through a popup. GetChange reports
 * a change only when the text differs from OriginalStringValue.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Popups;
using Telbevex.MobileMAUI.Popups.BarcodeScan;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using static Telbevex.MobileMAUI.Popups.BarcodeScan.BarcodeScanPopup;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class BarcodeCell_VM : MobileDataAtt_VM
{
    public const string default_barcode = "";

    /// <summary>
    /// Backing text for BindableValue; every assignment through the property raises change
    /// notification so the bound view refreshes after a scan.
    /// </summary>
    private string _val = default_barcode;
    
    public string BindableValue
    {
        get => _val;
        set
        {
            _val = value;
            RaisePropertyChanged(nameof(BindableValue));
        }
    }

    public BarcodeCell_VM(BasePage_VM parentPage_vm, DataAtt da, string? existing_changeset_value, bool isReadOnly, List<DataSignoff_VM> signoffs)
        : base(parentPage_vm, da, existing_changeset_value, isReadOnly)
    {                        
        if (da != null && da.DataRec != null)
            BindableValue = da.DataRec.vString();
        // A pending changeset value wins over the stored record whenever it is non-null, even when
        // it is empty, so a cleared barcode stays cleared on reload.
        if (existing_changeset_value != null)
            BindableValue = existing_changeset_value;
        this.signoffs = signoffs;
    }


    #region commands    
    public async Task GoScanBarcode()
    {
        BarcodeScanPopup p = new();
        // The scan view model receives this cell along with the parent page view model.
        BarcodeScan_VM vm = new(parentPage_vm, this);
        p.BindingContext = vm;
        vm.LoadAsync();
        await Module1.popupNavigation.PushAsync(p, true);
    }
    /// <summary>
    /// Only a BarcodeScan_VM is handled, and only a non-empty RawValue replaces the text; a null
    /// result, an empty scan or any other popup type leaves the current value unchanged.
    /// </summary>
    public override async Task PopupCallback(BasePopupPage_VM popupPage_VM)
    {
        if (popupPage_VM is BarcodeScan_VM)
        {
            BarcodeScan_VM vm = popupPage_VM as BarcodeScan_VM;
            if (vm.Result != null && vm.Result.RawValue.Length > 0)
                BindableValue = vm.Result.RawValue;
        }   
    }
    #endregion

    public override ChangeSet_DataChange GetChange()
    {
        // Returning null means nothing is recorded; the comparison is ordinal string equality, so
        // case or whitespace differences count as changes.
        if (OriginalStringValue == BindableValue)
            return null;
        return new ChangeSet_DataChange() { DataAtt_id = da.id, v = BindableValue };
    }
}
