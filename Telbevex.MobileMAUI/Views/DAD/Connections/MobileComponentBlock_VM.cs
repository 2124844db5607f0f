using Telbevex.Base.External;
using Telbevex.Base.ViewModels.SimConnections;
using Telbevex.MobileMAUI.Pages;

namespace Telbevex.MobileMAUI.Views.DAD.Connections;

/// <summary>
/// A component's block diagram for SimComponentBlockView: the components on each side and the cables joining them.
/// </summary>
public class MobileComponentBlock_VM : BaseView_VM
{
    public SimComponentBlock_VM block { get; private set; }
    /// <summary>
    /// These read through block, which the constructor always sets.
    /// </summary>
    public List<ComponentBlock_OppositeComponent> leftSide { get { return block.leftSide; } }
    public List<ComponentBlock_OppositeComponent> rightSide { get { return block.rightSide; } }

    public MobileComponentBlock_VM(BasePage_VM parentPage_vm, XObj xo, List<XHighLevelConn> conns) : base(parentPage_vm)
    {
        block = new SimComponentBlock_VM(xo, conns);
        // IsValid is true only when there is at least one connection. A null list gives false,
        // because a lifted comparison with null is false.
        IsValid = conns?.Count > 0;
        Update_Busy_Status(false);
    }
}
