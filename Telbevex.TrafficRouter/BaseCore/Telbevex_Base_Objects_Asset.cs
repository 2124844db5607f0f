
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Asset : Telbevex_Base_Objects_Obj
    {
    }
}
