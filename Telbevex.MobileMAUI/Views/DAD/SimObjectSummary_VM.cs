/*
 * Exposes fields of the wrapped object for SIMObjectSummaryView. Every property is computed from
 * sw on each read, and a null anywhere along the path gives null text or false visibility. Init
 * stores the wrapper and announces all properties at once.
 */
using Telbevex.Base.CompositeObjects;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DAD;

/// <summary>
/// The summary of an external (DAD) object that SIMObjectSummaryView shows: name, source id, location, type, and the components a connector joins.
/// </summary>
public class SimObjectSummary_VM : BaseView_VM
{
    public SimObjectWrapper sw { get; private set; }

    public string xoName { get { return sw?.Obj?.D; } }
    public string id { get { return sw?.Obj?.id.ToString(); } }
    public string xoLocation { get { return sw?.Obj?.LocationString; } }
    public string xoType { get { return sw?.Obj?.TypeString; } }
    public bool Location_Vis { get { return !string.IsNullOrEmpty(xoLocation); } }
    public bool Type_Vis { get { return !string.IsNullOrEmpty(xoType); } }
    /// <summary>
    /// Component1 is the first Block entry on side 0 and Component2 the first on any other side;
    /// for entries (side 0, "A") and (side 1, "B") they are "A" and "B".
    /// </summary>
    public string Component1_Name { get { return sw?.Block?.FirstOrDefault(x => x.Side == 0)?.OppositeComponent_Description; } }
    public string Component2_Name { get { return sw?.Block?.FirstOrDefault(x => x.Side != 0)?.OppositeComponent_Description; } }
    /// <summary>
    /// Shown only for an object whose B is 10 that has a name on both sides.
    /// </summary>
    public bool ConnectedTo_Vis { get { return sw?.Obj?.B == 10 && Component1_Name != null && Component2_Name != null; } }

    public SimObjectSummary_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
    {
    }

    public void Init(SimObjectWrapper sw)
    {
        this.sw = sw;
        IsValid = sw?.Obj != null;
        // An empty property name tells bindings that every property changed, which covers all the
        // computed ones at once.
        RaisePropertyChanged(string.Empty);
        Update_Busy_Status(false);
    }

    public override void ResetOnMainThread()
    {
        base.ResetOnMainThread();
        // Clears the wrapper without raising a change; the properties read null on their next
        // refresh.
        sw = null;
    }
}
