
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_ProjectPlan : Telbevex_Base_Objects_Obj
    {
    }
}
