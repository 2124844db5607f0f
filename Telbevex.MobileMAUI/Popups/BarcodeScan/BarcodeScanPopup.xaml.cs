using Telbevex.MobileMAUI.Popups.BarcodeScan;
using BarcodeScanning;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Linq;

namespace Telbevex.MobileMAUI.Popups.BarcodeScan
{
    /// <summary>
    /// NOTE: because 'Mopups' uses XAML to define popup content, we will be using XAML for most views
    /// </summary>
    public partial class BarcodeScanPopup
    {
        // This last time we got a result (io scanned a barcode) - to avoid scanning the barcode repeatedly
        private readonly object _detectionLock = new object();
        /// <summary>
        /// MinValue makes the first detection always pass the three-second check.
        /// </summary>
        private DateTime _lastDetectionTime = DateTime.MinValue;

        public BarcodeScanPopup()
        {
            InitializeComponent();
        }

        private async void Cancel_Tapped(object sender, EventArgs e)
        {
            var vm = (BarcodeScan_VM)BindingContext;
            vm.WasOkTapped = false;
            await vm.PopupCallback($"{GetType().Name} cancel tapped");
        }

        private async void CameraView_OnDetectionFinished(object sender, OnDetectionFinishedEventArg e)
        {
            if (e.BarcodeResults.Count > 0)
            {
                bool shouldProcess = false;
                // Use a lock to ensure thread safety when checking and updating _lastDetectionTime. OnDetectionFinished can be called multiple times, and we want to make sure we only handle one event at a time.
                lock (_detectionLock)
                {
                    // Three-second throttle measured in UTC: a detection at t=0s is handled, one
                    // at 2.9s is dropped, and one at 3.0s is handled.
                    if ((DateTime.UtcNow - _lastDetectionTime).TotalSeconds >= 3.0)
                    {
                        // The timestamp is set inside the lock, so a concurrent detection sees it
                        // and backs out.
                        _lastDetectionTime = DateTime.UtcNow;
                        shouldProcess = true;
                    }
                }

                if (!shouldProcess)
                {
                    return;
                }

                // BindingContext and view-model properties are touched on the main thread, not the
                // detection thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    var vm = (BarcodeScan_VM)BindingContext;
                    // Only the first result is kept. The Count check above guarantees First() has
                    // an element.
                    vm.Result = e.BarcodeResults.First();
                    vm.WasOkTapped = false;
                    // Best practice: do not await this callback synchronoulsy, because we are possibly in a ReportEvents thread, and we probably don't want to slow things down
                    vm.PopupCallback($"{GetType().Name} camera detection finished, {e.BarcodeResults.Count} barcode result found, first being '{vm.Result.RawValue}'").ConfigureAwait(false);
                });
            }
        }
    }
}
