
/*
 * Seven status values named by their numbers, 0 through 6 without gaps.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public enum Telbevex_Base_Rel_Rel_Team_ActivityInstance_enStatus
    {
        _0 = 0, _1 = 1, _2 = 2, _3 = 3, _4 = 4, _5 = 5, _6 = 6
    }
}
