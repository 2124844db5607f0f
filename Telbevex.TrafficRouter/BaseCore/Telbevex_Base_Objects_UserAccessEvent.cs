
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_UserAccessEvent : Telbevex_Base_Objects_Obj
    {
    }
}
