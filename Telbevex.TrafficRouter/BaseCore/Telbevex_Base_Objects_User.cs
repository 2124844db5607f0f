
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_User : Telbevex_Base_Objects_Obj
    {
    }
}
