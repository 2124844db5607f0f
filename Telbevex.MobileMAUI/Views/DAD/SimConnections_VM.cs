/*
 * Builds the two parts of the connections view from a SimObjectWrapper. The block diagram comes
 * from the object and its Block connections. The terminal wiring is built only when the wrapper
 * has wiring. The view is valid when either part has content.
 */
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.ViewModels.SimConnections;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.DAD.Connections;

namespace Telbevex.MobileMAUI.Views.DAD;

/// <summary>
/// The connections of an external (DAD) object: its block diagram (SimComponentBlockView) and its terminal wiring.
/// </summary>
public class SimConnections_VM : BaseView_VM
{
    public MobileComponentBlock_VM Block { get; private set; }

    public SimComponentTerminalWiring_VM Wiring { get; private set; }

    public SimConnections_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
    {
    }

    public void Init(SimObjectWrapper sw)
    {
        // The block is created even for a null wrapper; it then gets a null object and connections
        // and reports itself invalid.
        Block = new MobileComponentBlock_VM(parentPage_vm, sw?.Obj, sw?.Block);
        Wiring = sw?.Wiring != null ? new SimComponentTerminalWiring_VM(sw.ConnPnts, sw.Wiring) : null;
        IsValid = Block.IsValid || Wiring != null;
        // Block and Wiring have private setters that raise nothing, so both changes are announced
        // here after they are replaced.
        RaisePropertyChanged("Block");
        RaisePropertyChanged("Wiring");
        Update_Busy_Status(false);
    }
}
