
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_UserQualificationType : Telbevex_Base_Objects_Obj
    {
    }
}
