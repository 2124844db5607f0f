/*
 * Represents a recorded event in an object's history, such as a state change, a renaming or a team
 * assignment. The kind of event is the Category held in base E. The before and after states are
 * read from base B and C. The comments and team id come from cached system attributes, looked up
 * by position in SystemAtts. Display helpers turn the stored tick count into local date and time
 * text, summarise the activity count and map a category to an icon file.
 */
using Telbevex.Base.CompositeObjects.Tuples;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
    public class UserDrivenEvent : Obj
    {
        public override ObjTypes A => ObjTypes.UserDrivenEvent;

        /// <summary>
        /// An int that is not in the enum casts to an unnamed Category value.
        /// </summary>
        virtual new public Category E { get => (Category)(base.E); set => base.E = (int)value; }

        /// <summary>
        /// The indexes 0, 3 and 4 must match the add order in SystemAtts. Entries 1 and 2 only hold
        /// places, because the states live in B and C.
        /// </summary>
        public string UserComment => SystemAtts[0].DataRec?.vString();
        public int StateBefore => B;
        public int StateAfter => C;
        /// <summary>
        /// A missing DataRec or value gives 0, and the int cast truncates a stored double toward
        /// zero.
        /// </summary>
        public int TeamAE_id => (int)(SystemAtts[3].DataRec?.vDouble()).GetValueOrDefault();
        public string SystemComment => SystemAtts[4].DataRec?.vString();

        #region SystemAtts

        public enum SysAttIdx { UserComment, StateBefore_useB, StateAfter_useC, TeamAE_id, SystemComment }

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();

                    _SystemAtts.Add(new DataAtt() { id = 1121, B = (int)A, C = DataAtt.DataTypes.String, D = "Comment", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1122, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Empty", E = DataAtt.Category.System }); // =>  (UserDrivenEvent) B :  StateBefore
                    _SystemAtts.Add(new DataAtt() { id = 1123, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Empty", E = DataAtt.Category.System }); // =>  (UserDrivenEvent) C :  StateAfter
                    _SystemAtts.Add(new DataAtt() { id = 1124, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "TeamAE_id", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1125, B = (int)A, C = DataAtt.DataTypes.String, D = "SystemComment", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        #endregion SystemAtts
        #region Category

        public enum Category
        {
            None = 0,

            ActivityAlertCleared = 1, UserChangingState = 2, RecurringActivityGenerated = 3,
            ActivityLinkedToObject = 4, DueDateChanged = 5, ActivityUnlinkedFromObject = 6,
            UserRenamed = 7, ActivityCreated = 8, DesignChangesDetected = 9, BackInDesignScope = 10,
            NoLongerInDesignScope = 11, Orphaned = 12, AutoRenamed = 13, UserDeletedFileFromUde = 14,
            AssignExecutionTeam = 15, RemoveExecutionTeam = 16,
            ModifyAssignedTeamMembers = 17, ModifyAssignedUserCategory = 18,
            SysAdminBackendChange = 20, ActivityExecutionTeamsResync = 21, ActivitySignOffTeamsResync = 22,
            GenericIntegrationEvent = 23,
            ClientSpecific_SelroRia = 50, ClientSpecific_DorsaVia = 51,

            //1000-block
            PivotTreeCreated = 1001, PivotTreeDeleted = 1002, PivotTreeEdited = 1003,

            //1100-block
            ActivityRulesetCreated  = 1101,
            ActivityRulesetDeleted  = 1102,
            ActivityRulesetEdited   = 1103,
            /// <summary>
            /// These aliases share numeric values with earlier members. ToString on such a value
            /// may therefore return either name, and a switch cannot list both as separate cases.
            /// </summary>
            o_am_o_g = DesignChangesDetected,
            o_i = BackInDesignScope,
            o_i_o_g = NoLongerInDesignScope,
            o_i_m_g = Orphaned,
            o_m = AutoRenamed,
            o_m_o_g = SysAdminBackendChange,
        }
        #endregion Category/Alert
        public int ActivityCount { get; set; }
        public List<Tuple2_IntString> Activities { get; set; }

        public string ActivityCountComment
        {
            get
            {
                // One activity counts as the event's own. For example, ActivityCount 3 gives "2
                // other activities involved in this event.", while 0 or 1 gives empty text.
                if (ActivityCount <= 1) { return ""; }

                return (ActivityCount - 1).ToString() + " other activities involved in this event.";

            }
        }
        public long DateLastModifiedTicks { get; set; }
        /// <summary>
        /// The ticks form a DateTime of unspecified Kind, which ToLocalTime then treats as UTC when
        /// converting.
        /// </summary>
        public DateTime DateLastModified => new DateTime(DateLastModifiedTicks);

        public string Date => DateLastModified.ToLocalTime().ToLongDateString();
        public List<BlobFile> Files { get; set; }
        public int Receipt_id { get; set; }
        public string Team { get; set; }
        public string Time
        {
            get
            {
                string s = DateLastModified.ToLocalTime().ToLongTimeString();
                // Removes a ":00" seconds part just before the AM/PM marker, so "10:15:00 AM"
                // becomes "10:15 AM". A 24-hour string ends in neither marker, so it goes to the
                // else branch, where the PM replace finds nothing and the text stays unchanged.
                if (s.EndsWith("AM"))
                {
                    s = s.Replace(":00 AM", " AM");
                }
                else
                {
                    s = s.Replace(":00 PM", " PM");
                }
                return s;
            }
        }
        public string User { get; set; }
        public int User_id { get; set; }

        public static string GetIconName(UserDrivenEvent.Category E)
        {
            // Categories without a case, such as UserChangingState or ActivityCreated, fall to the
            // default comments icon. ModifyAssignedTeamMembers and ModifyAssignedUserCategory
            // share one icon.
            switch (E)
            {
                // ----------  Normal tab ------------
                case UserDrivenEvent.Category.ActivityAlertCleared: return "ic_new_releases_blue.png";

                case UserDrivenEvent.Category.RecurringActivityGenerated: return "ic_execute_blue.png";

                case UserDrivenEvent.Category.ActivityLinkedToObject: return "ic_tagged_blue.png";

                case UserDrivenEvent.Category.ActivityUnlinkedFromObject: return "ic_tagged_darkred.png";

                case UserDrivenEvent.Category.DueDateChanged: return "ic_date_blue.png";

                case UserDrivenEvent.Category.UserRenamed: return "ic_rename2_blue.png";

                case UserDrivenEvent.Category.AssignExecutionTeam: return "ic_team_internal_blue.png";

                case UserDrivenEvent.Category.RemoveExecutionTeam: return "ic_team_internal_red.png";

                case UserDrivenEvent.Category.ModifyAssignedTeamMembers: return "ic_add_user_blue.png";

                case UserDrivenEvent.Category.ModifyAssignedUserCategory: return "ic_add_user_blue.png";


                case UserDrivenEvent.Category.PivotTreeCreated: return "ic_tree_blue.png";
                case UserDrivenEvent.Category.PivotTreeDeleted: return "ic_tree_red.png";
                case UserDrivenEvent.Category.PivotTreeEdited: return "ic_tree_blue.png";

                default: return "ic_comments_blue.png";

            }
        }

        public string ToDebugString()
        {
            string ret = $"{A}: id: {id}, B: {B}, C: {C}, D: {D}, E: {E}, DateLastModified: {DateLastModified.ToString()}. ";
            // Each system attribute's debug text goes on its own line after the header.
            foreach (DataAtt dataAtt in this.SystemAtts) { ret += Environment.NewLine + "  +++  " + dataAtt.ToDebugString(); }
            return ret;
        }
    }
}
