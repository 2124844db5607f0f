/*
 * Carries the settings that scope and group a pivot tree query: a category with up to three string
 * parameters, team and user limits, a grouping attribute, a parent where clause and the allowed
 * activity states. It can be filled from a SavedScope, deep-copied with Clone, turned into a
 * user-facing caption by GetCaption or written out for diagnostics.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base.Objects.PivotTree
{
    public class PivotTreeFilter
    {
        /// <summary>
        /// Values are stored as integers, since SavedScope.B casts to and from int. Reordering or
        /// inserting members therefore changes what saved records mean.
        /// </summary>
        public enum Categories
        {
            All,
            NotInWBS,
            HasAlerts,
            DueInDays,
            OverdueByDays,
            ShowActionInDate,
        }

        /// <summary>
        /// Indexed by the integer in param1 for ShowActionInDate. Underscores become spaces in the
        /// caption.
        /// </summary>
        public enum ShowActionInDateCategories
        {
            None,
            Created,
            Assigned_to_Team,
            Submitted_by_Team_Member,
            Approved_by_Team_Leader,
            Accepted_by_Project_Control,
            Flagged_to_Team,
            Flagged_to_Project_Control,
            Due_Between_Date,
            Modified
        }

        public Categories Category { get; set; }

        public int includeAttValue { get; set; }

        public int includeRulesetInfo { get; set; }

        public int limitToTeamAE_id { get; set; }
        public int limitToTeamTelbevex_id { get; set; }
        public int limitToUser_id { get; set; }

        public string group_results_on_attribute { get; set; }

        public string parentWhere { get; set; }

        /// <summary>
        /// May be null. Clone keeps null, but string.Join in ToDebugString throws on a null list.
        /// </summary>
        public List<int> VisibleActivityStates { get; set; }

        public string param1 { get; set; }
        public string param2 { get; set; }
        public string param3 { get; set; }

        public int Proj_or_Team_AE_id { get; set; }

        /// <summary>
        /// Create an instance of PivotTreeFilter
        /// </summary>
        public PivotTreeFilter() : base()
        { }

        /// <summary>
        /// Create a copy of this instance
        /// </summary>
        /// <returns></returns>
        public PivotTreeFilter Clone()
        {
            PivotTreeFilter pivotTreeFilter = new PivotTreeFilter();
            pivotTreeFilter.Category = this.Category;
            pivotTreeFilter.includeAttValue = this.includeAttValue;
            pivotTreeFilter.includeRulesetInfo = this.includeRulesetInfo;
            pivotTreeFilter.limitToTeamAE_id = this.limitToTeamAE_id;
            pivotTreeFilter.limitToTeamTelbevex_id = this.limitToTeamTelbevex_id;
            pivotTreeFilter.limitToUser_id = this.limitToUser_id;
            pivotTreeFilter.group_results_on_attribute = this.group_results_on_attribute;
            pivotTreeFilter.parentWhere = this.parentWhere;
            // A new list is made so that edits to the clone's states do not change the original's
            // list, and the reverse. Null stays null.
            pivotTreeFilter.VisibleActivityStates = this.VisibleActivityStates == null ? null : new List<int>(this.VisibleActivityStates); // Don't reset the pointer link. 
            pivotTreeFilter.param1 = this.param1;
            pivotTreeFilter.param2 = this.param2;
            pivotTreeFilter.param3 = this.param3;
            pivotTreeFilter.Proj_or_Team_AE_id = this.Proj_or_Team_AE_id;

            return pivotTreeFilter;
        }

        /// <summary>
        ///  This caption will be attached to the top of the report if one exists
        /// </summary>
        /// <returns>This is the headline caption that will explain this filter to the user</returns>
        public string GetCaption()
        {
            // The meaning of param1 to param3 depends on the category. An integer outside the
            // named values falls to the default caption.
            switch (Category)
            {
                case Categories.All:
                    return $"All";
                case Categories.NotInWBS:
                    return $"Activities that have not been assigned to the WBS";
                case Categories.HasAlerts:
                    return $"Activities with an active alert";
                case Categories.DueInDays:
                    // param1 must parse as an int or int.Parse throws. The sign is dropped, so
                    // "-7" and "7" both give "within the next 7 days".
                    return $"Activities due within the next {Math.Abs(int.Parse(param1))} days";
                case Categories.OverdueByDays:
                    // With param1 "5" and param2 "10" the caption is "overdue by 5 to 10 days".
                    // With param2 empty it is "overdue by at least 5 days".
                    if (!string.IsNullOrEmpty(param2))
                        return $"Activities overdue by {param1} to {param2} days";
                    return $"Activities overdue by at least {param1} days";
                case Categories.ShowActionInDate:
                    var c = int.Parse(param1); // Category of dt range
                    // param2 and param3 are DateTime tick counts and must parse as long.
                    var d1 = long.Parse(param2);
                    var d2 = long.Parse(param3);
                    var scopeCategory = ((ShowActionInDateCategories)c);
                    var date1 = new DateTime(d1);
                    var date2 = new DateTime(d2);

                    // For c = 3 this gives "Submitted by Team Member between …", with both dates
                    // in the current culture's short date format.
                    return $"{scopeCategory.ToString().Replace("_", " ")} between {date1.ToShortDateString()} and {date2.ToShortDateString()}";
                default:
                    return "Unrecognised filter settings";
            }
        }

        /// <summary>
        /// If an existing scoped was been saved as a temporary filter we can use it here, otherwise just pusht here raw text in view. 
        /// </summary>
        /// <param name="s"></param>
        public void PopulateFromSavedScope(Telbevex.Base.Objects.PivotTree.SavedScope s)
        {
            // Only the category, grouping, where clause, states and parameters are taken. The
            // limits, the include flags and Proj_or_Team_AE_id keep their current values.
            Category = (Categories)s.B;
            // Each of these system attributes must have a DataRec, or a NullReferenceException is
            // thrown.
            group_results_on_attribute = s.SystemAtts[(int)SavedScope.SysAttIdx.GroupBy].DataRec.vString();
            parentWhere = s.SystemAtts[(int)SavedScope.SysAttIdx.ParentWhere].DataRec.vString();
            // Uses the tolerant parser, which returns an empty list rather than failing when no
            // states are stored.
            VisibleActivityStates = s.GetSavedScopeVisibleActivityStatesAsList();
            param1 = s.SystemAtts[(int)SavedScope.SysAttIdx.Param1].DataRec.vString();
            param2 = s.SystemAtts[(int)SavedScope.SysAttIdx.Param2].DataRec.vString();
            param3 = s.SystemAtts[(int)SavedScope.SysAttIdx.Param3].DataRec.vString();
        }

        /// <summary>
        ///  Only used for loopback servers to see filters detail
        /// </summary>
        /// <returns></returns>
        public string ToDebugString()
        {
            // Category is written as its integer, and every line ends with CRLF.
            return $" Pivot Tree Filter: \r\n" +
                   $"            f_projOrTeam  = {Proj_or_Team_AE_id}\r\n" +
                   $"            f_teamAE_id  = {limitToTeamAE_id}\r\n" +
                   $"            f_user_id  = {limitToUser_id}\r\n" +
                   $"            f_category  = {(int)Category}\r\n" +
                   $"            f_VisibleActivityStates  = {string.Join(",", VisibleActivityStates)}\r\n" +
                   $"            f_includeAttValue  = {includeAttValue}\r\n" +
                   $"            f_includeRulesetInfo  = {includeRulesetInfo}\r\n" +
                   $"            f_param1  = {param1}\r\n" +
                   $"            f_param2  = {param2}\r\n" +
                   $"            f_param3  = {param3}\r\n" +
                   $"            f_parentWhere  = {parentWhere}\r\n" +
                   $"            f_groupOn  = {group_results_on_attribute}\r\n" +
                   $"            "; 
        }

    }

}
