/*
 * Builds the display state for one row of an activity's status view: the party responsible for the
 * activity (project control or a team), its role, a checkbox state, who approved it and when, and
 * a due-date label with colour and font weight. Init chooses Init_PC or Init_Team from the type of
 * the assignment's parent, then calls Init_DueDate in every case. Init_DueDate reads team_ai,
 * which only Init_Team sets, so the order of the calls inside Init matters. The properties are
 * plain auto-properties that Init fills once.
 */
using System;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.Base.CompositeObjects;


namespace Telbevex.MobileMAUI.Views.ActivityStatus
{
    public class TeamAssignment_VM
    {
        #region "Public Properties"

        public bool Active_needs_action_from_this_team { get; set; }

        public bool EmptyCheckbox { get; set; }

        public bool SuccessCheckbox { get; set; }

        public bool BypassedByPCCheckbox { get; set; }

        public string DueDate_Value1 { get; set; }

        public string DueDate_Value2 { get; set; }

        public string DueDate_Brush { get; set; }

        public int DueDate_FontWeight { get; set; }

        public bool DueDate_Visibility { get; set; }

        public bool Overdue_Visibility { get; set; }

        public string ApprovedDate { get; set; }

        public string ApprovedName { get; set; }

        public string TeamName { get; set; }

        public string TeamRole { get; set; }
        #endregion

        public Team Team { get; private set; }

        public Rel_Team_ActivityInstance team_ai { get; private set; }


        /// <summary>
        /// Call this once on a new instance, because most flags are only ever set to true and would
        /// carry over from an earlier call. If the parent is neither a Project nor a Team, only the
        /// due-date fields are filled and the name and role stay null.
        /// </summary>
        public void Init(ActivityAssignmentAndPlan aap, Telbevex.Base.Objects.ActivityInstance ai, ActivityRuleset ar)
        {
            // AAP 601: Project Control
            // AAP 607: Team

            if (aap.Parent.A == ObjTypes.Project)
                Init_PC(ai);
            else if (aap.Parent.A == ObjTypes.Team)
                Init_Team((Team) aap.Parent, aap.Assignment, ai);

            // For project-control rows team_ai stays null, so the instance's own state decides
            // whether overdue is shown.
            Init_DueDate(aap, ai,ar);
        }

        private void Init_PC(ActivityInstance ai)
        {
            TeamName = "Project Control";
            TeamRole = "Final Approval:";

            if (ai.C == ActivityInstance.State.COMPLETE)
            {
                SuccessCheckbox = true;
                // See if there was user event
                if (ai.UserDrivenEvents != null)
                foreach (var evt in ai.UserDrivenEvents)
                    if (evt.StateAfter == (int)ActivityInstance.State.COMPLETE)
                    {
                        // The loop keeps the last matching event in list order, so a later move to
                        // COMPLETE overwrites an earlier one. Only the local calendar date is
                        // kept.
                        ApprovedDate = evt.DateLastModified.ToLocalTime().Date.ToShortDateString();
                        ApprovedName = evt.User;
                    }
            }
            else EmptyCheckbox = true;

            switch (ai.C)
            {
                case ActivityInstance.State.ACTIVE:
                // TERMINATED also marks project control as needing to act, just as ACTIVE does.
                case ActivityInstance.State.TERMINATED:
                    Active_needs_action_from_this_team = true;
                    break;
                
                default:
                    break;
            }

        }

        private void Init_Team(Team team, Rel_Team_ActivityInstance Assignment, ActivityInstance ai)
        {
            Team = team;
            team_ai = Assignment;
            TeamName = Team.D;

            // If rtB matches neither value, TeamRole stays null.
            if (team_ai.rtB == Rel_ActivityRuleset_Teams.enRequiredActions.Required)
                TeamRole = "Execution:";
            else if (team_ai.rtB == Rel_ActivityRuleset_Teams.enRequiredActions.Approval_Required)
                TeamRole = "Approval:";


            switch (team_ai.rtC)
            {
                case Rel_Team_ActivityInstance.enStatus.InWork:
                    EmptyCheckbox = true;
                    Active_needs_action_from_this_team = true;
                    break;

                case Rel_Team_ActivityInstance.enStatus.Approved:
                    // Init_ApprovedDetails filters events by Team.id, so Team must be assigned
                    // before this call, as it is above.
                    Init_ApprovedDetails(ai);
                    SuccessCheckbox = true;
                    break;

                case Rel_Team_ActivityInstance.enStatus.ByPassed:
                    BypassedByPCCheckbox = true;
                    break;

                default:
                    EmptyCheckbox = true;
                    break;
            }


            // This overrides the InWork flag set above. While the instance is ACTIVE, TERMINATED
            // or COMPLETE, a team row never needs action, so only an InWork team under any other
            // instance state stays highlighted.
            switch (ai.C)
            {
                case ActivityInstance.State.ACTIVE:
                case ActivityInstance.State.TERMINATED:
                case ActivityInstance.State.COMPLETE:
                    Active_needs_action_from_this_team = false;
                    break;

                default:
                    break;
            }

        }

        private void Init_ApprovedDetails(ActivityInstance ai)
        {
            if (ai.UserDrivenEvents == null) return;

            // Only state-change events recorded for this team count, and the last match wins.
            foreach (var evt in ai.UserDrivenEvents)
                if (evt.E == UserDrivenEvent.Category.UserChangingState && evt.TeamAE_id == Team.id)
                {
                    ApprovedDate = evt.DateLastModified.ToLocalTime().Date.ToShortDateString();
                    ApprovedName = evt.User;
                }
        }

        private void Init_DueDate(ActivityAssignmentAndPlan aap, ActivityInstance ai, ActivityRuleset ar)
        {
            // Overdue is shown unless the team has approved, or, for a project-control row, the
            // instance is complete.
            bool showOverdue = true;
            DueDate_Visibility = false;
            Overdue_Visibility = false;

            if (team_ai != null)
            {
                if (team_ai.rtC == Rel_Team_ActivityInstance.enStatus.Approved)
                    showOverdue = false;
            }
            else if (ai.C == ActivityInstance.State.COMPLETE)
                showOverdue = false;


            int? daysAgo = null;
            // This default is only a placeholder, because the labels are built only when daysAgo
            // gets a value.
            var dueDate = DateTime.Today.Date;

            // The plan's due date takes precedence. Only project-control rows of Approve rulesets
            // fall back to the date in the instance's second system attribute.
            if (aap.Plan != null && aap.Plan.DueDate != null)
            {
                dueDate = (DateTime) aap.Plan.DueDate;
                // The cast truncates toward zero. A due date 3 days ahead gives -3 and "Due in 3
                // days". A due date later today, such as 18:00, gives -0.75, which truncates to 0
                // and "Due Today".
                daysAgo = (int) (DateTime.Today - dueDate).TotalDays;
            }
            else if (aap.Parent.A == ObjTypes.Project && ar.B == ActivityRuleset.Category.Approve)
            {
                // Validation due date
                dueDate = ai.SystemAtts[1].DataRec.vDate().Value;
                daysAgo = (int) (DateTime.Today - dueDate).TotalDays;
            }


            if (daysAgo != null)
            {
                if (daysAgo == 0)
                {
                    DueDate_Value2 = "Due Today";
                    DueDate_Brush = "Goldenrod";
                    DueDate_FontWeight = 2;
                }
                else if (daysAgo < 0)
                {
                    DueDate_Value2 = "Due in " + (daysAgo * -1).ToString() + " days";
                    DueDate_Brush = "Green";
                    DueDate_FontWeight = 1;
                }
                else
                {
                    // This text appears even for approved rows, because showOverdue controls only
                    // Overdue_Visibility. For example, 5 days past due gives "Overdue by 5 days".
                    DueDate_Value2 = "Overdue by " + daysAgo.ToString() + " days";
                    DueDate_Brush = "Red";
                    DueDate_FontWeight = 2;
                }

                // The long date is set in all three cases, next to the relative text.
                DueDate_Value1 = dueDate.ToLongDateString();
                DueDate_Visibility = true;

                if (showOverdue) Overdue_Visibility = true;

            }
        }

    }
}
