/*
 * Supplies, for each role, the list of actions a user can pick for an activity. Each action pairs
 * a context with the ActivityInstance.State it targets, two heading lines, an icon name and a
 * glyph colour from the ActivityStateForAppScope palette. Every list is built through the virtual
 * GetNew, so a subclass that overrides it changes the objects in all lists.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base
{
    /// <summary>
    /// Holds no state of its own; every GetFor call returns a new list of new objects, so callers
    /// may change entries without affecting later calls.
    /// </summary>
    public class DestinationStatuses_Base
    {
        /// <summary>
        /// Copies the arguments onto a new DestinationStatus_Base; glyphColor is null when omitted,
        /// and the tuple reference itself is stored, so entries built from the same palette field
        /// share it.
        /// </summary>
        public virtual DestinationStatus_Base GetNew(DestinationStatus_Base.enContext c,
                                                ActivityInstance.State destState,
                                                string h1,
                                                string h2, string img1, Tuple<int, int, int> glyphColor = null)
        {
            DestinationStatus_Base ds = new DestinationStatus_Base();
            ds.context = c;
            ds.destState = destState;
            ds.h1 = h1;
            ds.h2 = h2;
            ds.img1 = img1;
            ds.GlyphColor = glyphColor;

            return ds;
        }

        /// <summary>
        /// The PC list is save, assign to teams, approve, reject back to teams and delete, in that
        /// order; only Save targets State.None, and Reject targets FailedAndFlagged_TL.
        /// </summary>
        public List<DestinationStatus_Base> GetForPC()
        {
            return new List<DestinationStatus_Base>
            {
                this.GetNew(DestinationStatus_Base.enContext.PCAddAdditionalInfo,ActivityInstance.State.None,
                                        "Save", "(append comments and attachments)", "ic_save_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.PCAssignToTeam,ActivityInstance.State.PC_AllocatedTo_TL,
                                        "Assign", "(to Teams)", "ic_add_user_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.PCApprove,ActivityInstance.State.PC_Accepted,
                                        "Approve", "(final approval)", "ic_activity_complete_green.png", ActivityStateForAppScope.dark_green),

                this.GetNew(DestinationStatus_Base.enContext.PCReject,ActivityInstance.State.FailedAndFlagged_TL,
                                        "Reject", "(back to Teams)", "ic_activity_return_red.png", ActivityStateForAppScope.red),

                this.GetNew(DestinationStatus_Base.enContext.PCDelete,ActivityInstance.State.ToBeDeleted,
                                        "Delete", "", "ic_delete_black.png", ActivityStateForAppScope.black)
            };
        }

        /// <summary>
        /// Holds the same first two entries as GetForPC, built anew, so PE users get save and
        /// assign but no approve, reject or delete.
        /// </summary>
        public List<DestinationStatus_Base> GetForPE()
        {
            return new List<DestinationStatus_Base>
            {
                this.GetNew(DestinationStatus_Base.enContext.PCAddAdditionalInfo,ActivityInstance.State.None,
                                        "Save", "(append comments and attachments)", "ic_save_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.PCAssignToTeam,ActivityInstance.State.PC_AllocatedTo_TL,
                                        "Assign", "(to Teams)", "ic_add_user_blue.png", ActivityStateForAppScope.dodger_blue),
            };
        }

        /// <summary>
        /// The TL list also holds the TMFlag2 and TMComplete entries with the same contexts,
        /// headings and target states as GetForTM. TLRejectToExecution and TLFlagToPC both target
        /// TL_EscalatedTo_PC and differ only in context, heading, icon and colour.
        /// </summary>
        public List<DestinationStatus_Base> GetForTL()
        {
            return new List<DestinationStatus_Base>
            {
                this.GetNew(DestinationStatus_Base.enContext.TLAssign,ActivityInstance.State.TL_AssignedTo_TM,
                                        "Assign", "(to Team Members)", "ic_add_user_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.TLAddAdditionalInfo,ActivityInstance.State.None,
                                        "Save", "(append comments and attachments)", "ic_save_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.TMFlag2,ActivityInstance.State.TM_FlaggedFor_TL,
                                        "Flag", "(for your Team)", "ic_activity_red.png",ActivityStateForAppScope.red),

                this.GetNew(DestinationStatus_Base.enContext.TLRejectToTeamMembers,ActivityInstance.State.TL_FailedAndReturnedTo_TM,
                                        "Reject", "(back to team members)", "ic_activity_return_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.TMComplete,ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL,
                                        "Submit", "(to your Team for checking)", "ic_activity_gold.png", ActivityStateForAppScope.gold),

                this.GetNew(DestinationStatus_Base.enContext.TLApprove,ActivityInstance.State.PC_NeedsFinalApproval,
                                       "Approve", "(for final checking/approval)", "ic_activity_complete_lime.png", ActivityStateForAppScope.lime),

                this.GetNew(DestinationStatus_Base.enContext.TLRejectToExecution,ActivityInstance.State.TL_EscalatedTo_PC,
                                        "Reject", "(back to responsible party)", "ic_denied_red.png",  ActivityStateForAppScope.red),

                this.GetNew(DestinationStatus_Base.enContext.TLFlagToPC,ActivityInstance.State.TL_EscalatedTo_PC,
                                        "Escalate", "(to Project Control)", "ic_activity_orange.png", ActivityStateForAppScope.dark_orange)
            };
        }

        /// <summary>
        /// Three entries: save targeting State.None, flag for the team, and submit for checking;
        /// flag and submit match the TL entries with the same contexts.
        /// </summary>
        public List<DestinationStatus_Base> GetForTM()
        {
            return new List<DestinationStatus_Base>
            {
                this.GetNew(DestinationStatus_Base.enContext.TMAddAdditionalInfo,ActivityInstance.State.None,
                                        "Save", "(append comments and attachments)", "ic_save_blue.png", ActivityStateForAppScope.dodger_blue),

                this.GetNew(DestinationStatus_Base.enContext.TMFlag2,ActivityInstance.State.TM_FlaggedFor_TL,
                                        "Flag", "(for your Team)", "ic_activity_red.png", ActivityStateForAppScope.red),

                this.GetNew(DestinationStatus_Base.enContext.TMComplete,ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL,
                                        "Submit", "(to your Team for checking)", "ic_activity_gold.png", ActivityStateForAppScope.gold)
            };
        }
    }
}
