
/*
 * Five category values named by their numbers: 0, 1, 2, 4 and 5, with 3 absent.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public enum Telbevex_Base_Objects_ActivityRuleset_Category
    {
        _0 = 0, _1 = 1, _2 = 2, _4 = 4, _5 = 5
    }
}
