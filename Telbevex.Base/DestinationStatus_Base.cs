/*
 * Decides whether an action or link context may be offered for a set of selected activities, given
 * the user's role and current team. Each selection pairs an ActivityInstance with its
 * Rel_Team_ActivityInstance rows. IsValid rejects empty input and roles without access, applies
 * role-wide exclusions, then switches on context and requires every selected item to pass that
 * context's checks, so one failing item disables the action for the whole selection. Many checks
 * also call Is_activity_waiting_for_action_from_this_team to confirm the current team holds an
 * active relation on the item. The glyph, image and heading properties and destState are plain
 * data set by the caller; IsValid reads only context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;

namespace Telbevex.Base
{
	public class DestinationStatus_Base
	{

        /// <summary>
        /// These are small glyph icons that show what the target state will be for activities that pass the IsValid tests below.  
        /// </summary>
        public Tuple<int, int, int> GlyphColor { get; set; }
        public string GlyphIcon { get; set; }
        /// <summary>
        /// Selects which branch of IsValid runs; the link contexts numbered from 100 upward have no
        /// case there, so IsValid returns false for them whatever is selected.
        /// </summary>
        public enContext context { get; set; }
        /// <summary>
        /// Stored for the caller; IsValid never consults it.
        /// </summary>
        public ActivityInstance.State destState { get; set; }
        public string img1 { get; set; }
        public string h1 { get; set; }
        public string h2 { get; set; }
        public string img2 { get; set; }
           

        /// <summary>
        /// Values are explicit and not grouped numerically; the members after projects take
        /// implicit values counting up from 100, so assets is 101 and PVT is 111, and inserting an
        /// unnumbered member among them would shift every later value.
        /// </summary>
        public enum enContext : int
        {
            //TM actions that need to be qued
            TMFlag2 = 7,
            TMComplete = 8,
            TMCancelRaised = 9,
            //no action required, but the TM can add additional information
            TMAddAdditionalInfo = 10,
            //TL different scenarios
            TLAssign = 1,
            TLApprove = 2,
            TLFlagToPC = 30,
            TLRejectToTeamMembers = 11,
            TLRejectToExecution = 3,
            TLAddAdditionalInfo = 12,
            TLDeleteRaised = 13,
            TLUndoFlagged = 31,


            //PC
            PCAddAdditionalInfo = 16,
            PCReopen = 4,
            PCReject = 5,
            PCApprove = 6,
            PCDelete = 20,
            PCAssignToTeam = 21,
            //the app's glyph contexts of a destination (what it links to)
            projects = 100,
            assets,
            sim,
            teams_dashboard,
            pivot_tree_grouping,
            files,
            wo,
            dashboard,
            location,
            hierarchy,
            layers,
            PVT,
        }

        /// <summary>
        /// Returns true only when every item in Selecteds passes the check for the current role and
        /// context; the first failing item returns false at once. Null or empty selections, the
        /// None and RequestAccess roles, and any role and context pair with no case below all give
        /// false.
        /// </summary>
        public bool IsValid(List<Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>>> Selecteds, TelbevexConstants.TelbevexRoles CurrentRole, int? teamAE_id_maybe)
        {
            if (Selecteds == null || Selecteds.Count == 0)
                return (false);

            // A null team id becomes 0, so the team checks below then match only relations whose
            // idP is 0.
            int currentTeamAE_id = 0;
            if (teamAE_id_maybe != null)
                currentTeamAE_id = (int)teamAE_id_maybe;

            if (CurrentRole == TelbevexConstants.TelbevexRoles.None || CurrentRole == TelbevexConstants.TelbevexRoles.RequestAccess)
                return false;

            // Applies only to TL and TLA and runs before any context check, so a single
            // ToBeDeleted item disables every TL action for the selection.
            if(CurrentRole == TelbevexConstants.TelbevexRoles.TL || CurrentRole == TelbevexConstants.TelbevexRoles.TLA)
            {
                //Nobody can select Delete raised activities - no question
                foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                {
                    if (ai_teams.Item1.C == ActivityInstance.State.ToBeDeleted)
                        return false;
                }
            }

            // Checked for every role that got this far, TM included, before the role branches; it
            // passes any selection with no PC_Accepted item.
            if (context == enContext.PCAddAdditionalInfo)
            {
                //Without dynamic stuff we cannot have accepted activities on this dialog
                foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                {
                    if (ai_teams.Item1.C == ActivityInstance.State.PC_Accepted)
                    {
                        return (false);
                    }
                }
                return (true);
            }

            //Here assume that we are testing the right actions for the right roles AND that we've eliminated irrelevant actions
            if (CurrentRole == TelbevexConstants.TelbevexRoles.PC || CurrentRole == TelbevexConstants.TelbevexRoles.PCA)
            {
                // Reopen, approve, assign and delete are allowed for PC and PCA whatever the
                // items' C values; any other context falls through to the final false.
                switch(context)
                {
                    case enContext.PCReopen:
                    case enContext.PCApprove:
                    case enContext.PCAssignToTeam:
                    case enContext.PCDelete:
                        return (true);
                    // Every item must be in PC_NeedsFinalApproval, PC_ReturnedToDraft or
                    // TL_ExecutionTeamApprovedNeedsCheckingTeams; no team check applies.
                    case enContext.PCReject:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state != ActivityInstance.State.PC_NeedsFinalApproval && state != ActivityInstance.State.PC_ReturnedToDraft && 
                                state != ActivityInstance.State.TL_ExecutionTeamApprovedNeedsCheckingTeams)
                                return (false);    
                        }
                        return (true);
                }
            }
            else if(CurrentRole == TelbevexConstants.TelbevexRoles.TL || CurrentRole == TelbevexConstants.TelbevexRoles.TLA)
            {
                // TL and TLA may use these PC and TM contexts with no per-item check.
                switch (context)
                {
                    case enContext.PCReopen:
                    case enContext.PCReject:
                    case enContext.PCApprove:
                    case enContext.TMCancelRaised:
                    case enContext.TMAddAdditionalInfo:
                        return (true);            
                    // Accepts six C values without checking the team, unlike most TL cases below.
                    case enContext.TLAddAdditionalInfo:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state == ActivityInstance.State.TL_AssignedTo_TM || state == ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL
                                || state == ActivityInstance.State.TM_FlaggedFor_TL || state == ActivityInstance.State.TL_EscalatedTo_PC
                                || state == ActivityInstance.State.TL_FailedAndReturnedTo_TM || state == ActivityInstance.State.PC_AllocatedTo_TL)
                                continue;
                            return (false);
                        }
                        return (true);    
                    // Each item must have the AdHoc B value, the current team id must equal the
                    // constant compared below, and the C value must be one of seven listed states.
                    case enContext.TLDeleteRaised:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            if (ai_teams.Item1.B != ActivityRuleset.Category.AdHoc)
                                return (false);
                            if (9999999 != currentTeamAE_id)
                                return (false);
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state != ActivityInstance.State.TL_AssignedTo_TM && state != ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL
                                && state != ActivityInstance.State.TM_FlaggedFor_TL && state != ActivityInstance.State.TL_EscalatedTo_PC
                                && state != ActivityInstance.State.PC_NeedsFinalApproval
                                && state != ActivityInstance.State.TL_FailedAndReturnedTo_TM
                                && state != ActivityInstance.State.TL_ExecutionTeamApprovedNeedsCheckingTeams)
                                return (false);

                        }
                        return (true);

                    // Only items already in TL_EscalatedTo_PC qualify.
                    case enContext.TLUndoFlagged:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state != ActivityInstance.State.TL_EscalatedTo_PC)
                                return (false);
                        }
                        return (true);
                    // Every item must be in SIGNOFF_ThisTeamNeedsToSignOff and have an active
                    // relation for the current team; any required action type counts because
                    // onlyExecution defaults to false.
                    case enContext.TLRejectToExecution:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            if(ai_teams.Item1.C == ActivityInstance.State.SIGNOFF_ThisTeamNeedsToSignOff)
                            {
                                if (!Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id))
                                    return (false);
                            }
                            else
                                return (false);                        
                        }
                        return (true);
                    // The team check depends on the C value: the three execution-side states need
                    // a ForCompletion relation, while TL_ExecutionTeamApprovedNeedsCheckingTeams
                    // accepts any active relation for this team.
                    case enContext.TLRejectToTeamMembers:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state == ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL || state == ActivityInstance.State.TM_FlaggedFor_TL
                                || state == ActivityInstance.State.PC_NeedsFinalApproval)
                            {
                                if (Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: true))
                                    continue;
                                else return (false);
                            }
                            if (state == ActivityInstance.State.TL_ExecutionTeamApprovedNeedsCheckingTeams)
                            {
                                if (Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: false))
                                    continue;
                                else return (false);
                            }
                            // A C value handled by neither branch above rejects the whole
                            // selection.
                            return (false);
                        }
                        return (true);
                    //TL Approve action
                    case enContext.TLApprove:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;

                            // Same split as the reject case: the checking and sign-off states
                            // accept any active relation for this team, the six execution states
                            // need a ForCompletion one, and every other C value fails.
                            switch(state)
                            {
                                case ActivityInstance.State.TL_ExecutionTeamApprovedNeedsCheckingTeams:
                                case ActivityInstance.State.SIGNOFF_ThisTeamNeedsToSignOff: //different than execution only - other teams can approve.
                                    if (!Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: false))
                                        return false;
                                    break;
                                case ActivityInstance.State.TL_AssignedTo_TM:
                                case ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL:
                                case ActivityInstance.State.TM_FlaggedFor_TL:
                                case ActivityInstance.State.FailedAndFlagged_TL:
                                case ActivityInstance.State.TL_FailedAndReturnedTo_TM:
                                case ActivityInstance.State.PC_AllocatedTo_TL:
                                    if (!Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: true))
                                        return false;
                                    break;
                                default:
                                    return false;
                            }
                        }
                        return (true);

                    // Nine states qualify, each needing a ForCompletion relation for this team,
                    // including TL_ExecutionTeamApprovedNeedsCheckingTeams, which TLApprove checks
                    // with onlyExecution false.
                    case enContext.TLAssign:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if(state == ActivityInstance.State.TL_AssignedTo_TM
                                || state == ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL
                                || state == ActivityInstance.State.TM_FlaggedFor_TL
                                || state == ActivityInstance.State.TL_EscalatedTo_PC
                                || state == ActivityInstance.State.PC_NeedsFinalApproval
                                || state == ActivityInstance.State.FailedAndFlagged_TL
                                || state == ActivityInstance.State.TL_FailedAndReturnedTo_TM
                                || state == ActivityInstance.State.PC_AllocatedTo_TL
                                || state == ActivityInstance.State.TL_ExecutionTeamApprovedNeedsCheckingTeams)
                            {
                                if (!Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: true ))
                                    return false;
                                continue;
                            }
                            return false;
                        }
                        return (true);

                    // Blocks only PC_Accepted items; there is no team check.
                    case enContext.TLFlagToPC:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state == ActivityInstance.State.PC_Accepted)
                                return (false);
                        }
                        return (true);

                    // For TL and TLA both TM contexts need an allowed C value and a ForCompletion
                    // relation for this team; the TMComplete list accepts TM_FlaggedFor_TL, which
                    // TMFlag2 does not, and TMFlag2 accepts
                    // TL_ExecutionTeamApprovedNeedsCheckingTeams, which TMComplete does not.
                    case enContext.TMComplete:
                        {
                            var okStates = new List<Telbevex.Base.Objects.ActivityInstance.State>() {
                            Telbevex.Base.Objects.ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL , Telbevex.Base.Objects.ActivityInstance.State.TM_FlaggedFor_TL,
                            Telbevex.Base.Objects.ActivityInstance.State.TL_AssignedTo_TM , Telbevex.Base.Objects.ActivityInstance.State.TL_FailedAndReturnedTo_TM,
                            Telbevex.Base.Objects.ActivityInstance.State.TL_EscalatedTo_PC , Telbevex.Base.Objects.ActivityInstance.State.FailedAndFlagged_TL,
                            Telbevex.Base.Objects.ActivityInstance.State.PC_AllocatedTo_TL};
                            foreach(Tuple<Telbevex.Base.Objects.ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                            {
                                if (!okStates.Contains(ai_teams.Item1.C))
                                    return false;
                                if (!Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: true))
                                    return false;
                            }
                            return (true);                        
                        }
                    case enContext.TMFlag2:
                        {
                            var okStates = new List<Telbevex.Base.Objects.ActivityInstance.State>() {
                            Telbevex.Base.Objects.ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL,
                            Telbevex.Base.Objects.ActivityInstance.State.TL_ExecutionTeamApprovedNeedsCheckingTeams, 
                            Telbevex.Base.Objects.ActivityInstance.State.TL_AssignedTo_TM , 
                            Telbevex.Base.Objects.ActivityInstance.State.TL_FailedAndReturnedTo_TM,
                            Telbevex.Base.Objects.ActivityInstance.State.TL_EscalatedTo_PC , 
                            Telbevex.Base.Objects.ActivityInstance.State.FailedAndFlagged_TL,
                            Telbevex.Base.Objects.ActivityInstance.State.PC_AllocatedTo_TL};
                            foreach (Tuple<Telbevex.Base.Objects.ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                            {
                                if (!okStates.Contains(ai_teams.Item1.C))
                                    return false;
                                if (!Is_activity_waiting_for_action_from_this_team(ai_teams, currentTeamAE_id, onlyExecution: true))
                                    return false;
                            }
                            return (true);
                        }

                }
                
            }
            else if (CurrentRole == TelbevexConstants.TelbevexRoles.TM)
            {
                // A TM may complete or flag only items in TL_AssignedTo_TM, TM_FlaggedFor_TL or
                // TL_FailedAndReturnedTo_TM, with no team check; every other context falls to the
                // final false.
                switch (context)
                {
                    case enContext.TMComplete:
                    case enContext.TMFlag2:
                        foreach (Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams in Selecteds)
                        {
                            ActivityInstance.State state = ai_teams.Item1.C;
                            if (state != ActivityInstance.State.TL_AssignedTo_TM && state != ActivityInstance.State.TM_FlaggedFor_TL
                                && state != ActivityInstance.State.TL_FailedAndReturnedTo_TM)
                                return (false);
                        }
                        return (true);
                    default:
                        break;

                }

            }

            // Reached for roles with no branch above and for contexts a role's switch does not
            // handle.
            return (false);
        }

        /// <summary>
        /// Decides on the first relation in Item2 whose idP equals team_id and whose rtC is
        /// Active_needs_action_from_this_team. With onlyExecution the result is whether that
        /// relation's rtB is ForCompletion, so if the first matching relation needs another action
        /// the method returns false even when a later match is ForCompletion. No match returns
        /// false, and a null Item2 throws once enumerated.
        /// </summary>
        public bool Is_activity_waiting_for_action_from_this_team(Tuple<ActivityInstance, List<Rel_Team_ActivityInstance>> ai_teams, int team_id, bool onlyExecution = false)
        {
            foreach (Rel_Team_ActivityInstance rel in ai_teams.Item2)
            {
                if (rel.idP == team_id && rel.rtC == Rel_Team_ActivityInstance.enStatus.Active_needs_action_from_this_team)
                {
                    if (onlyExecution)//RSC-592 Approve option should be available for the activity requiring TL approval from execution team 
                    {
                        return rel.rtB == Rel_ActivityRuleset_Teams.enRequiredActions.ForCompletion;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return (false);
        }      
      
    }
}
