/*
 * Groups a parent Obj, its team-to-activity-instance assignment and a ProjectPlan in one settable
 * object.
 */
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;

namespace Telbevex.Base.CompositeObjects
{
    public class ActivityAssignmentAndPlan
    {
        public Obj Parent { get; set; }
        public Rel_Team_ActivityInstance Assignment { get; set; }
        public ProjectPlan Plan { get; set; }
    }
}
