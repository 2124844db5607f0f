
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Rel_Rel_Email_Parent_User : Telbevex_Base_Rel_Rel
    {
    }
}
