/*
 * Content view whose tap handler starts a barcode scan through its BarcodeCell_VM binding context.
 */
namespace Telbevex.MobileMAUI.Views.Barcodes;

public partial class BarcodeScanView : ContentView
{
	public BarcodeScanView()
	{
		InitializeComponent();
		
	}

	async void Btn1_Tapped(object sender, EventArgs e)
	{
		// Any other or missing binding context makes the tap do nothing.
		if (this.BindingContext == null || !(this.BindingContext is Telbevex.MobileMAUI.Views.DataCarousel.BarcodeCell_VM))
			return;
		await (this.BindingContext as Telbevex.MobileMAUI.Views.DataCarousel.BarcodeCell_VM).GoScanBarcode();
	}

}
