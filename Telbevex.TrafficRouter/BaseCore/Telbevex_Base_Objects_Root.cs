
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Root : Telbevex_Base_Objects_Obj
    {
    }
}
