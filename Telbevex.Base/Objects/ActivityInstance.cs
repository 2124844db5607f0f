/*
 * Models one activity in a sign-off workflow. Its numeric B and C fields from Obj are exposed as a
 * ruleset category and a State, and a fixed list of seven system attributes is created lazily. The
 * instance methods read the Assignments list. Each entry pairs a relationship (required action in
 * rtB, team status in rtC) with a parent object. IsThisMyExecutionTeam only reports whether the
 * given team must complete the activity. UpdateStateToAccomodateCheckingStatus writes C when the
 * given team is a checking team, so the displayed state reflects that team's pending sign-off. The
 * static helpers build names, icon names and state labels without touching an instance.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Rel;

namespace Telbevex.Base.Objects
{
	public class ActivityInstance : Obj
	{
        public const int highest_state_index = 18;
        public override ObjTypes A { get { return Objects.ObjTypes.ActivityInstance; } }
        public int? Execution_teamTelbevex_id { get; set; }
        public int LastUserDrivenEvent_id { get; set; }
        public long? LastModifiedDateTicks { get; set; }
        public long? DueDate_planned { get; set; }
        public long? FinishDate_planned { get; set; }
        public long? FinishDate_actual { get; set; }
        public long? StartDate_planned { get; set; }
        /// <summary>
        /// Both instance methods treat a null list as having no assignments: one returns false and
        /// the other leaves C unchanged.
        /// </summary>
        public List<ActivityAssignmentAndPlan> Assignments { get; set; }
		public List<UserDrivenEvent> UserDrivenEvents{ get; set; }

        /// <summary>
        /// Values are listed out of numeric order, and the last seven names are aliases that share
        /// a value with an earlier member. For example, COMPLETE is PC_Accepted (7), and ACTIVE and
        /// WorkInProgress are both TL_AssignedTo_TM (2). Any switch on State therefore sees an
        /// alias and its target as the same case.
        /// </summary>
        public enum State
        {
            SIGNOFF_FutureSignOff = 12,
            SIGNOFF_ThisTeamNeedsToSignOff = 13,
            PC_Created = 1,
            PC_AllocatedTo_TL = 10,
            PC_Accepted = 7,
            PC_NeedsFinalApproval = 6,
            TL_EscalatedTo_PC = 5,
            TL_ExecutionTeamApprovedNeedsCheckingTeams = 11,
            TL_AssignedTo_TM = 2,
            TL_FailedAndReturnedTo_TM = 9,
            TM_DoneAndAwaitingCheckBy_TL = 3,
            TM_FlaggedFor_TL = 4,
            FailedAndFlagged_TL = 8,
            PC_ReturnedToDraft = 14,
            NeedsToBeReviewedAgain_TL = 15,
            ToBeDeleted = 16,
            None = 0,
            NoInstance = None,
            COMPLETE = PC_Accepted,
            ACTIVE = TL_AssignedTo_TM,
            TERMINATED = ToBeDeleted,
            Saved = PC_Created,
            WorkInProgress = TL_AssignedTo_TM,
            Response = TM_DoneAndAwaitingCheckBy_TL,
        }
        /// <summary>
        /// B and C cast to and from the integer fields of the base class, so storing C =
        /// State.SIGNOFF_FutureSignOff writes 12 to base.C. Reading an integer with no named member
        /// gives an unnamed State value.
        /// </summary>
        public virtual ActivityRuleset.Category B { get { return (ActivityRuleset.Category)base.B; } set { base.B = (int)value; } }
        public virtual State C { get { return (State)base.C; } set { base.C = (int)value; } }

        /// <summary>
        /// Each value is the index of the matching entry in SystemAtts, because the getter adds
        /// entries in exactly this order. For example,
        /// SystemAtts[(int)SysAttIdx.ExportedAtTimestamp] is the attribute with id 1025. Reordering
        /// either side breaks the lookup.
        /// </summary>
        public enum SysAttIdx
        {
            IsRecurring = 0,
            RecurringDueDate = 1,
            RecurringInstance = 2,
            CustomExcludeTag = 3,
            ExportedAtTimestamp = 4,
            ReviewedAtTimestamp = 5,
            CustomDescription = 6
        }

        protected List<DataAtt> _InstanceAtts;
        /// <summary>
        /// Created empty on first read, so callers can append without a null check.
        /// </summary>
        public virtual List<DataAtt> InstanceAtts { get { if (_InstanceAtts == null) { _InstanceAtts = new List<DataAtt>(); } return _InstanceAtts; } set { _InstanceAtts = value; } }

        public override List<DataAtt> SystemAtts
        {
            get 
            {
                // The seven entries are built only when the backing list is null, so later reads
                // return the same list and any edits to it persist. The entries use ids 1021 to
                // 1027, with B set to this object's type value.
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt() { id = 1021, B = (int)this.A, C = DataAtt.DataTypes.Boolean, D = "Is Recurring", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1022, B = (int)this.A, C = DataAtt.DataTypes.Date, D = "Recurring Due Date", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1023, B = (int)this.A, C = DataAtt.DataTypes.Numeric, D = "Recurring Instance", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1024, B = (int)this.A, C = DataAtt.DataTypes.Boolean, D = "Custom Exclude Tag", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1025, B = (int)this.A, C = DataAtt.DataTypes.String, D = "ExportedAtTimestamp", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1026, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Reviewed At Timestamp", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1027, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Custom Description", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        //---------------------------------
        // Member functions (operate on my members only)
        //---------------------------------
        public static string GetAdhocName(string verb, string xo_D, string custom)
        {
            var name = verb + ":";
            if (xo_D != null) name = name +" "+ xo_D;
            if(custom != null && custom.Length>0)name = name + " " + custom;
            return name;
        }

        public static string GetIconName()
        {
            return "ic_activity_blue.png";
        }

        /// <summary>
        /// Aliases resolve through their shared value: Saved returns "New" and COMPLETE returns
        /// "Accepted". The following states all fall to the default and return "None": both SIGNOFF
        /// states, TL_ExecutionTeamApprovedNeedsCheckingTeams, PC_ReturnedToDraft,
        /// NeedsToBeReviewedAgain_TL, ToBeDeleted and None.
        /// </summary>
        public static string GetStateDescription(State c)
        {
            switch (c)
            {
                case State.PC_Created:
                    return "New";
                case State.TL_AssignedTo_TM:
                case State.PC_AllocatedTo_TL:
                    return "In Progress";
                case State.PC_Accepted:
                    return "Accepted";
                case State.FailedAndFlagged_TL:
                    return "Flagged (awaiting action from Team Leader)";
                case State.TL_EscalatedTo_PC:
                    return "Flagged (awaiting action from Project Controller)";
                case State.TL_FailedAndReturnedTo_TM:
                    return "Rejected and returned to Team Member(s).";
                case State.TM_FlaggedFor_TL:
                    return "Flagged (awaiting action from Team Leader)";
                case State.PC_NeedsFinalApproval:
                    return "Done (requires final approval by Project Controller)";
                case State.TM_DoneAndAwaitingCheckBy_TL:
                    return "Done (requires checking from Team Leader)";
                default: //State.None
                    break;
            }
            return "None";
        }

        /// <summary>
        /// Returns true at the first assignment that meets all three conditions: the required
        /// action is ForCompletion, the parent is a Team, and the parent id equals
        /// current_teamAE_id. Checking-only assignments for the same team do not count.
        /// </summary>
        public bool IsThisMyExecutionTeam(int current_teamAE_id)
        {
            if (this.Assignments == null)
            {
                return false;
            }
            foreach (var assignment in this.Assignments)
            {
                if ((assignment.Assignment.rtB == Telbevex.Base.Rel.Rel_ActivityRuleset_Teams.enRequiredActions.ForCompletion) &&
                    (assignment.Parent is Team) &&
                    (assignment.Parent.id == current_teamAE_id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the assignments in list order for one where the given team is a checking
        /// (ForChecking) Team parent. A status of future sign-off sets C to SIGNOFF_FutureSignOff
        /// (12), and an active status sets SIGNOFF_ThisTeamNeedsToSignOff (13). Either case returns
        /// immediately, so the first decisive entry wins.
        /// </summary>
        public void UpdateStateToAccomodateCheckingStatus(int current_teamAE_id)
        {
            if (this.Assignments == null)
            {
                return;
            }
            foreach (var assignment in this.Assignments)
            {
                if ((assignment.Assignment.rtB == Telbevex.Base.Rel.Rel_ActivityRuleset_Teams.enRequiredActions.ForChecking) &&
                    (assignment.Parent is Team) &&
                    (assignment.Parent.id == current_teamAE_id))
                {
                    // A matching checking assignment with any other status, such as already
                    // passed, changes nothing, and the scan continues to later entries.
                    if (assignment.Assignment.rtC == Telbevex.Base.Rel.Rel_Team_ActivityInstance.enStatus.Inactive_needs_to_be_done_in_future_by_this_team)
                    {
                        this.C = State.SIGNOFF_FutureSignOff;
                        return;
                    }
                    else if (assignment.Assignment.rtC == Telbevex.Base.Rel.Rel_Team_ActivityInstance.enStatus.Active_needs_action_from_this_team)
                    {
                        this.C = State.SIGNOFF_ThisTeamNeedsToSignOff;
                        return;
                    }
                }
            }
            return;
        }
    }
}
