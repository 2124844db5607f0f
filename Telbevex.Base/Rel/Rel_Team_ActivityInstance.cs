using System;

namespace Telbevex.Base.Rel
{
	/// <summary>
	/// Team-to-activity-instance relation. rtB holds the required actions, typed from
	/// Rel_ActivityRuleset_Teams, and rtC holds this team's status on the instance.
	/// </summary>
	public class Rel_Team_ActivityInstance:Rel
	{
        //----------------------------
        // Relationship features and content
        //----------------------------

        [Flags]
        public enum enStatus
        {
            /// <summary>
            /// Marked [Flags], but 0 to 6 are sequential, not bits. 3 equals 1|2, so
            /// HasFlag(Active_needs_action_from_this_team) is also true for
            /// Inactive_already_passed_by_this_team. Treat values as exact states.
            /// </summary>
            None                                                    = 0,
            Inactive_needs_to_be_done_in_future_by_this_team        = 1,
            Active_needs_action_from_this_team                      = 2,
            Inactive_already_passed_by_this_team                    = 3,
            Inactive_no_longer_assigned_to_this_team                = 4,
            ProjectControl                                          = 5,   //After TL has signed off for completion, PC must/only now have the power
            Inactive_bypassed_by_PC                                 = 6,
            /// <summary>
            /// InWork, Approved and ByPassed are aliases of 2, 3 and 6.
            /// </summary>
            InWork = Active_needs_action_from_this_team,
            Approved = Inactive_already_passed_by_this_team,
            ByPassed = Inactive_bypassed_by_PC,
        }

        //----------------------------
        // Relationship properties (some overriding to provide type checking)
        //----------------------------
        public virtual Rel_ActivityRuleset_Teams.enRequiredActions rtB { get { return (Telbevex.Base.Rel.Rel_ActivityRuleset_Teams.enRequiredActions)base.rtB; } set { base.rtB = (int)value; } }
        public virtual enStatus rtC { get { return (enStatus)base.rtC; } set { base.rtC = (int)value; } }

        //----------------------------
        // Relationship functions (some overriding to provide type checking)
        //----------------------------

        public override RelTypes rtA { get { return RelTypes.Team_ActivityInstance; } }
    }
}
