using Telbevex.Base.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base.Objects.PivotTree
{
    /// <summary>
    ///  A PivotTreeLevel defines how a given Activity will be displayed in a portfolio tree, when grouped in a given manner by the user 
    ///  e.g. 
    ///   Level 1 label = 'All'               Level type = All
    ///   Level 2 label = 'Activity Status'   Level type = ActivityStatus
    ///   Level 3 label = 'Activity Attribute Value'   Level type = AttributeValue, scopes = AttributID=3, AttributeID=4 (where 3 and 4 represent User defined Attributes)
    ///   Level 4 label = 'Routing Status'   Level type = RoutingStatus
    ///   Level 5 label = 'Assigned Teams' Level type = AssignedTeams
    ///   Level 6 label = 'Activity Date' Level type = Date scopes = 1 (Due Date)
    /// </summary>
    [TELBEVEX_ObjectDefinition("Pivot Tree Level", ObjTypes.PivotTreeLevel, ObjInfoIcon.Graph)]
    public class PivotTreeLevel: Obj
    {
        /// <summary>
        ///  Ensures that types are consistent when saving Objects to the database
        /// </summary>
        public override ObjTypes A
        {
            get { return ObjTypes.PivotTreeLevel; }
        }

        /// <summary>
        /// This information will be saved against each findset item, so it will have an instance per Activity
        /// </summary>
        public enum SysAttIdx
        {
            /// <summary>
            /// Index into SystemAtts. It must match the position of the attribute in the list built
            /// by the SystemAtts getter.
            /// </summary>
            HierarchyDepths = 0
        }

        // SysAtts
        public string HierarchyDepths => SystemAtts[(int)SysAttIdx.HierarchyDepths].DataRec?.vString();

        /// <summary>
        /// Stored as its integer value in base.B, so inserting or reordering members changes the
        /// meaning of values already held.
        /// </summary>
        public enum Category
        {
            None,
            AE_AssignedTeam,
            AE_Ruleset,
            SIM_Attribute,
            SIM_ViewHierarchy,
            AE_Date,
            AE_UserDrivenEvent,
            SIM_LastModified,
            AE_AttributeValue,
            AE_AssignedTeamMembers,
            AE_ActivityStatus,
            AE_ActivityIds,
            AE_CurrentlySittingWith,
            AE_WorkPackage
        }

        public enum C_Options
        {
            None,
            AssignedTeamMembers_Name = 9001,
            AssignedTeamMembers_UserCategory = 9002,
        }

        /// <summary>
        /// The cast is unchecked, so an integer with no named member passes through and every
        /// switch below falls to its default.
        /// </summary>
        public virtual Category B
        {
            get { return (Category)base.B; }
            set { base.B = (int)value; }
        }

        /// <summary>
        ///   System attributes to cater for Graph levels that deal with views, relview depth etc
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    // Built once and kept. The order of entries must match SysAttIdx, and B ties
                    // the attribute to this object type.
                    _SystemAtts = new List<DataAtt>
                    {
                        new DataAtt {id = 1281, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Hierarchy Depths", E = DataAtt.Category.System},
                    };
                }
                return _SystemAtts;
            }
        }


        /// <summary>
        ///   Sometimes the Activity grouping will reference a view, and therefore have a set of depths that can be managed. 
        ///   These depths indicate which levels of a hierarchy should be displayed on the report. By default all resultant
        ///   branches of the tree will be displayed
        /// </summary>
        public bool HasHierarchyDepths()
        {
            // Keep in step with the categories that ResetB gives a default depth string.
            switch (this.B)
            {
                case Category.AE_Ruleset:
                case Category.SIM_ViewHierarchy:
                case Category.AE_Date:
                case Category.AE_AssignedTeamMembers:
                    return true;
            };

            return false;
        }

        /// <summary>
        /// Only these categories carry entries in Scopes.
        /// </summary>
        public bool HasScopes()
        {
            switch (this.B)
            {
                case Category.SIM_Attribute:
                case Category.SIM_ViewHierarchy:
                case Category.AE_AttributeValue:
                    return true;
            }

            return false;
        }

        #region  Option and Captions & Levels

        /// <summary>
        ///  Display caption to show in the thumbnail view of this level
        /// </summary>
        /// <returns></returns>
        public string LevelCaption()
        {
            // None, AE_UserDrivenEvent and any unnamed value give "Unknown".
            switch (this.B)
            {
                case Category.AE_ActivityStatus: return "Activity Status";
                case Category.AE_Date: return "Activity Date";
                case Category.AE_AttributeValue: return "Activity Attribute Value";
                case PivotTreeLevel.Category.AE_ActivityIds: return "Activity ID";
                case PivotTreeLevel.Category.AE_AssignedTeamMembers: return "Assigned Team Members";
                case Category.AE_AssignedTeam: return "Assigned Team";
                case Category.AE_CurrentlySittingWith: return "Currently Sitting With";
                case Category.AE_WorkPackage: return "Work Package";
                case Category.AE_Ruleset: return "Activity Type";
                case Category.SIM_Attribute: return "dad Attribute Value";
                case Category.SIM_ViewHierarchy: return "dad Parent Hierarchy";
                case Category.SIM_LastModified: return "dad Last Modified";
                default:  return "Unknown";
            }
        }

        /// <summary>
        /// An expanded version of an grouping option that will be displayed at the start of the level
        /// </summary>
        /// <returns></returns>
        public string LevelSubCaption()
        {
            // Covers fewer categories than LevelCaption. AE_Date, AE_Ruleset, SIM_LastModified,
            // AE_UserDrivenEvent and None give "Unknown".
            switch (this.B)
            {
                case Category.AE_ActivityStatus: return "This will group activities based on their current status.";
                case PivotTreeLevel.Category.AE_ActivityIds: return "This will create a unique node for each activity, displaying its id.";
                case Category.AE_AssignedTeam: return "Activities will be grouped according to which Execution Team they have been assigned.";
                case Category.AE_CurrentlySittingWith: return "Activities will be grouped according to which Team they are currently awaiting action from.";
                case Category.AE_WorkPackage: return "Activities will be grouped according to the Work Package they have been assigned to.";
                case Category.AE_AssignedTeamMembers: return "Activities will be grouped by which Team Member(s) they have been assigned to.";
                case Category.AE_AttributeValue: return "When grouping by 'Activity attribute values' you must select one or more attributes to group by.";
                case Category.SIM_Attribute: return "When grouping by 'dad attribute values' you must select one or more attributes to group by.";
                case Category.SIM_ViewHierarchy: return "When grouping by 'dad hierarchy' you must select one or more views to group by (including the depth of the hierarchy you want to return).";
                default: return "Unknown";
            }
        }
        #endregion

        /// <summary>
        ///  Some level types they come with scopes that are essential to initial display, i.e. Attribute Values need attId so they can setup their scope choice prior
        ///  to pulling the scope details
        /// </summary>
        public List<PivotTreeLevelScope> Scopes { get; set; }

        /// <summary>
        /// Clear existing data and reset this level for a new set of options
        /// </summary>
        /// <param name="b"></param>
        public void ResetB(Category b)
        {
            // The category is set before the depths are reset. The Scopes list is emptied in place
            // rather than replaced, so any holder of the same list sees it empty. A null Scopes
            // stays null.
            this.B = b;
            if (this.Scopes != null)
            {
                this.Scopes.Clear();
            }

            // The getter builds the list on first use, so index 0 always exists here.
            var hd = this.SystemAtts[(int)SysAttIdx.HierarchyDepths];
            if (hd.DataRec == null)
            {
                // A record is created when missing so the assignments below always have a target.
                hd.DataRec = new DataRec(hd.id, this.id, DataAtt.DataTypes.String, "");
            }
            else
            {
                // Blank the previous value first, so categories without a default end with an
                // empty string.
                hd.DataRec.v = "";
            }

            // Defaults are comma-separated depth strings. Categories not listed keep the empty
            // string set above.
            switch (b)
            {
                case Category.AE_Ruleset:
                    hd.DataRec.v = "-3";
                    break;
                case Category.SIM_ViewHierarchy:
                    hd.DataRec.v = "1,2";
                    break;
                case Category.AE_Date:
                    hd.DataRec.v = "-1,1,3";
                    break;
                case Category.AE_AssignedTeamMembers:
                case Category.SIM_Attribute:
                    hd.DataRec.v = "";
                    break;
            }
        }

    }
}
