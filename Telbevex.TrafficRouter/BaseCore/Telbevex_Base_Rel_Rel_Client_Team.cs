
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Rel_Rel_Client_Team : Telbevex_Base_Rel_Rel
    {
    }
}
