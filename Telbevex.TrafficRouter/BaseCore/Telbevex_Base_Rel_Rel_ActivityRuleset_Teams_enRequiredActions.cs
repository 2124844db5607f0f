
/*
 * Three required-action values named by their numbers: 0, 1 and 2.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public enum Telbevex_Base_Rel_Rel_ActivityRuleset_Teams_enRequiredActions
    {
        _0 = 0, _1 = 1, _2 = 2
    }
}
