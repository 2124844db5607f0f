using Telbevex.Base.ViewModels.SimConnections;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DAD;

/// <summary>
/// The relationships and layer links of an external (DAD) object; AllRelsView builds its rows from base_vm.
/// </summary>
public class SimRelationsAndLayerLinks_VM : BaseView_VM
{
    public object base_vm { get; private set; }

    public SimRelationsAndLayerLinks_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
    {
    }

    /// <summary>
    /// Keeps the object for AllRelsView and marks the view valid only when it has a SimObj, so a
    /// null argument leaves it invalid.
    /// </summary>
    public void Init(SimObjectData_VM simObjectData)
    {
        base_vm = simObjectData;
        IsValid = simObjectData?.SimObj != null;
        // base_vm's setter raises no change notice of its own, so binding learns of the new object
        // only here.
        RaisePropertyChanged("base_vm");
        Update_Busy_Status(false);
    }
}
