
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_DbConnInfo : Telbevex_Base_Objects_Obj
    {
    }
}
