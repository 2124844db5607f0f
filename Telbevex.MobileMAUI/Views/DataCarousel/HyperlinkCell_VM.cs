/*
 * Exposes a read-only link cell. The cell shows da.D as text and opens the URL from the first
 * SystemAtts record through the platform launcher. Empty URLs and launch failures are reported as
 * alerts.
 */
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using System.Windows.Input;

namespace Telbevex.MobileMAUI.Views.DataCarousel;

public class HyperlinkCell_VM : MobileDataAtt_VM
{
    public string DisplayText { get; set; }
    public string URL { get; set; }
    public ICommand LinkClickedCommand
    {
        // A new Command is built on each read; the URL is checked when the command runs, not when
        // the cell is created.
        get
        {
            return new Command(
            async () =>
            {
                if (URL == null || URL.Length == 0)
                {
                    await parentPage_vm.DisplayAlert("Invalid URI", $"The URI for this link is invalid.", "Ok");
                    return;
                }
                try
                {
                    // Any exception from the launcher is caught and its message is shown to the
                    // user instead of propagating.
                    await Microsoft.Maui.ApplicationModel.Launcher.Default.OpenAsync(URL);
                }
                catch (Exception ex)
                {
                    await parentPage_vm.DisplayAlert("Error Opening Link", $"The link '{URL}' failed to open. {Environment.NewLine}Reason: {ex.Message}", "Ok");
                }
            });
        }
    }

    public HyperlinkCell_VM(BasePage_VM parentPage_vm, DataAtt da)
        : base(parentPage_vm, da, null, true)
    {
        DisplayText = da.D;
        URL = da.SystemAtts[0].DataRec.vString();
    }    
}
