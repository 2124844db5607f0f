
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Client : Telbevex_Base_Objects_Obj
    {
    }
}
