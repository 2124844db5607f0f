
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Team : Telbevex_Base_Objects_Obj
    {
    }
}
