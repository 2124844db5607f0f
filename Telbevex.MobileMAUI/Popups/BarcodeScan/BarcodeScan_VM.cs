using BarcodeScanning;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views;

namespace Telbevex.MobileMAUI.Popups.BarcodeScan;

/// <summary>
/// The barcode scan popup: the camera runs while it is shown (once the camera permission is granted); Result is the first barcode detected.
/// </summary>
public class BarcodeScan_VM : BasePopupPage_VM
{
    private bool _CameraEnabled;

    public bool CameraEnabled { set { _CameraEnabled = value; RaisePropertyChanged("CameraEnabled"); } get { return _CameraEnabled; } }

    public BarcodeResult Result { get; set; }

    public BarcodeScan_VM(BasePage_VM parentPage_vm, BaseView_VM parentView_vm) : base(parentPage_vm, parentView_vm)
    {
    }

    public async Task LoadAsync()
    {
        // CameraEnabled follows the permission result, so the camera only runs once permission is
        // granted.
        CameraEnabled = await Methods.AskForRequiredPermissionAsync();
    }
}
