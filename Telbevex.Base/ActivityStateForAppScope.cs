/*
 * Defines, for each user role, how raw activity state numbers are grouped into named, coloured
 * categories for display. GetStatesForRole_AE picks the PC, TL or TM builder from the role, and
 * each builder adds its groups in ascending index order. The PC and TL builders then let the
 * parent project or team replace names and descriptions through UpdateWithCustomisedDescriptions,
 * which finds its attribute slots from each group's index. The colour triples are shared with
 * DestinationStatuses_Base.
 */
using Telbevex.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base
{
    /// <summary>
    /// One display group: the raw state numbers it covers, its texts, its colour and icon, and
    /// whether it is shown by default.
    /// </summary>
    public class ActivityStateForAppScope
    {
        /// <summary>
        /// Group numbers for the TM role; unlike the other two enums it starts at None = 0, and the
        /// values become the index of each group built by GetStates_TM_AE.
        /// </summary>
        public enum TM_Index
        {
            None = 0,
            Assigned = 1,
            Returned = 2,
            AwitingChecking = 3,
            Approved = 4,
            Flagged = 5,
            Other = 6

        }

        /// <summary>
        /// Group numbers for the TL role, stored as each group's index;
        /// UpdateWithCustomisedDescriptions derives attribute slots from these values, so
        /// renumbering them moves which team attributes a group reads.
        /// </summary>
        public enum TL_Index
        {
            Unassigned = 1,
            FutureSignoff = 2,
            InProgress = 3,
            FlaggedToTL = 4,
            FlaggedToPC = 5,
            RequiresChecking = 6,
            CompletedAwaitingFinalApproval = 7,
            CompletedCheckedAndFinalApproved = 8,
            ToBeDeleted = 9

        }

        /// <summary>
        /// Group numbers for the PC role; like TL_Index they fix both the group's index and its
        /// attribute slots in the project.
        /// </summary>
        public enum PC_Index
        {
            Planned = 1,
            InProgress = 2,
            Flagged = 3,
            AwaitingSignOff = 4,
            AwaitingFinalApproval = 5,
            Approved = 6,
            ToBeDeleted = 7
        }

        public byte colorR
        {
            get; set;
        }
        public byte colorG { get; set; }
        public byte colorB { get; set; }
        public string short_name { get; set; }
        /// <summary>
        /// Set only by the six-argument constructor to the built-in text, so the original name is
        /// still available after customisation overwrites short_name.
        /// </summary>
        public string short_name_default { get; set; }
        public string long_description { get; set; }
        public string long_description_default { get; set; }
        public string icon_name { get; set; }
        /// <summary>
        /// Raw activity state numbers gathered under this group; within each role's list no number
        /// appears in two groups.
        /// </summary>
        public List<int> included_states { get; set; }
        /// <summary>
        /// True from the six-argument constructor, but false after the parameterless or copying
        /// constructor unless set afterwards.
        /// </summary>
        public bool isDefaultVisible { get; set; }
        public int index { get; set; }
        public int itemCount { get; set; }

        public ActivityStateForAppScope()
        {
        }

        /// <summary>
        /// Copies the display fields but assigns the same included_states list, so a change to one
        /// list shows in the other; the default texts, isDefaultVisible and itemCount are not
        /// copied and stay null, false and 0.
        /// </summary>
        public ActivityStateForAppScope(ActivityStateForAppScope clone)
        {
            this.index = clone.index;
            this.short_name = clone.short_name;
            this.long_description = clone.long_description;
            this.included_states = clone.included_states;
            this.colorR = clone.colorR;
            this.colorG = clone.colorG;
            this.colorB = clone.colorB;
            this.icon_name = clone.icon_name;
        }

        /// <summary>
        /// Both default texts start equal to the current texts; each colour component is cast to a
        /// byte, and the palette below keeps every component within 0 to 255.
        /// </summary>
        public ActivityStateForAppScope(int index, string shortName, string longDescription, List<int> states, Tuple<int, int, int> rgb, string iconName)
        {
            this.index = index;
            this.short_name = shortName;
            this.short_name_default = shortName;
            this.long_description = longDescription;
            this.long_description_default = longDescription;
            this.included_states = states;
            this.colorR = (byte)rgb.Item1;
            this.colorG = (byte)rgb.Item2;
            this.colorB = (byte)rgb.Item3;
            this.icon_name = iconName;
            this.isDefaultVisible = true;
        }

        public string ToDebugString()
        {
            return $"{this.index} - {this.short_name} - {this.long_description}";
        }

        public enum ShowingContexts
        {
            All_Except_Deleted,
            Only_Requiring_Action,
            OnlyShowUnassignedInWBS,
            All_Including_Deleted,
            Custom
        }

        /// <summary>
        /// Shared RGB triples used by the group builders here and by DestinationStatuses_Base, so
        /// state groups and destination statuses use matching colours.
        /// </summary>
        public static Tuple<int, int, int> dark_gray = new Tuple<int, int, int>(169, 169, 169);

        public static Tuple<int, int, int> dark_orange = new Tuple<int, int, int>(255, 110, 0);
        public static Tuple<int, int, int> black = new Tuple<int, int, int>(0, 0, 0);
        public static Tuple<int, int, int> dark_green = new Tuple<int, int, int>(0, 77, 28);
        public static Tuple<int, int, int> dodger_blue = new Tuple<int, int, int>(30, 144, 255);
        public static Tuple<int, int, int> lime = new Tuple<int, int, int>(139, 195, 74);
        public static Tuple<int, int, int> gold = new Tuple<int, int, int>(255, 215, 0);
        public static Tuple<int, int, int> gray = new Tuple<int, int, int>(128, 128, 128);
        public static Tuple<int, int, int> purple = new Tuple<int, int, int>(120, 24, 136);
        public static Tuple<int, int, int> red = new Tuple<int, int, int>(255, 0, 0);
        public static Tuple<int, int, int> slate = new Tuple<int, int, int>(96, 125, 139);

        /// <summary>
        /// Project roles cast parentAE to Project and team roles cast it to Team, so an object of
        /// the other type makes the cast throw. Roles not listed, such as None or RequestAccess,
        /// get null. Only PCA shows deleted activities by default, TL roles always pass false for
        /// future sign-off, and TM ignores projTelbevex.
        /// </summary>
        public static List<ActivityStateForAppScope> GetStatesForRole_AE(TelbevexConstants.TelbevexRoles userRole, Base.Objects.Obj parentAE, Base.Objects.Project projTelbevex)
        {
            List<ActivityStateForAppScope> out_results = null;
            switch (userRole)
            {
                case TelbevexConstants.TelbevexRoles.PC:
                case TelbevexConstants.TelbevexRoles.PCA:
                case TelbevexConstants.TelbevexRoles.PE:
                case TelbevexConstants.TelbevexRoles.PV:
                    out_results = ActivityStateForAppScope.GetStates_PC_AE((Base.Objects.Project)parentAE, userRole == TelbevexConstants.TelbevexRoles.PCA);
                    break;
                case TelbevexConstants.TelbevexRoles.TL:
                case TelbevexConstants.TelbevexRoles.TV:
                case TelbevexConstants.TelbevexRoles.TLA:
                    out_results = ActivityStateForAppScope.GetStates_TL_AE((Base.Objects.Team)parentAE, projTelbevex, false);
                    break;
                case TelbevexConstants.TelbevexRoles.TM:
                    out_results = ActivityStateForAppScope.GetStates_TM_AE((Base.Objects.Team)parentAE);
                    break;
            }

            return out_results;
        }
        /// <summary>
        /// Builds the seven PC groups in ascending PC_Index order, then applies overrides from
        /// project attributes starting at slot 9; with a null projAE the built-in texts stay.
        /// </summary>
        public static List<ActivityStateForAppScope> GetStates_PC_AE(Base.Objects.Project projAE, bool includeDeletedByDefault)
        {
            var results = new List<ActivityStateForAppScope>();

            string shortDescription = "Planned";
            string longDescription = "awaiting assignment to a Team";
            var states = new List<int>() { 1 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.Planned, shortDescription, longDescription, states, ActivityStateForAppScope.gray, "ic_activity_grey.png"));

            shortDescription = "In Progress";
            longDescription = "assigned to Teams and awaiting completion";
            states = new List<int>() { 10, 8, 2, 9, 3, 4, 15 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.InProgress, shortDescription, longDescription, states, ActivityStateForAppScope.dodger_blue, "ic_activity_blue.png"));

            shortDescription = "Escalated";
            longDescription = "activities escalated by teams and requiring your attention";
            states = new List<int>() { 5 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.Flagged, shortDescription, longDescription, states, ActivityStateForAppScope.red, "ic_activity_red.png"));

            shortDescription = "Awaiting Sign-Off";
            longDescription = "completed by Execution Team and awaiting sign-off";
            states = new List<int>() { 11 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.AwaitingSignOff, shortDescription, longDescription, states, ActivityStateForAppScope.gold, "ic_activity_gold.png"));

            shortDescription = "Awaiting Final Approval";
            longDescription = "completed by Teams and awaiting your final approval";
            states = new List<int>() { 6 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.AwaitingFinalApproval, shortDescription, longDescription, states, ActivityStateForAppScope.lime, "ic_activity_lime.png"));

            shortDescription = "Approved";
            longDescription = "completed and has received final approval";
            states = new List<int>() { 7 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.Approved, shortDescription, longDescription, states, ActivityStateForAppScope.dark_green, "ic_activity_green.png"));

            shortDescription = "Marked For Deletion";
            longDescription = "pending final deletion";
            states = new List<int>() { 16 };
            // The deletion group is the only PC group whose default visibility comes from the
            // caller.
            results.Add(
                new ActivityStateForAppScope((int)ActivityStateForAppScope.PC_Index.ToBeDeleted, shortDescription, longDescription, states, ActivityStateForAppScope.black, "ic_activity_black.png")
                {
                    isDefaultVisible = includeDeletedByDefault
                }
            );

            // Example: Planned (index 1) reads SystemAtts 9 and 10, while Marked For Deletion
            // (index 7) reads 21 and 22.
            UpdateWithCustomisedDescriptions(results, projAE, 9);

            return results;
        }
        /// <summary>
        /// projTelbevex is dereferenced at once, so it must not be null, whereas teamAE may be
        /// null. The project's C value is read as SpecialProjectFlags, and the team's C value
        /// decides which groups appear.
        /// </summary>
        public static List<ActivityStateForAppScope> GetStates_TL_AE(Base.Objects.Team teamAE, Base.Objects.Project projTelbevex, bool includeFutureSignoffByDefault)
        {
            Base.Objects.Project.SpecialProjectFlags projFlags = (Base.Objects.Project.SpecialProjectFlags)projTelbevex.C;
            bool isOpsAndMaintenanceProj = projFlags.HasFlag(Base.Objects.Project.SpecialProjectFlags.IsOpsAndMaintenanceProject);

            var results = new List<ActivityStateForAppScope>();

            string shortDescription = "Unassigned";
            string longDescription = "awaiting assignment to Team Members";
            var states = new List<int>() { 1, 10 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.Unassigned, shortDescription, longDescription, states, ActivityStateForAppScope.gray, "ic_activity_grey.png"));

            shortDescription = "Not Ready For Sign-off";
            longDescription = "awaiting completion before you can sign-off";
            states = new List<int>() { 12 };
            // When teamAE.C is 12722, this group, Escalated To Project and Awaiting Final
            // Acceptance are left out, and a null team keeps them. The remaining groups keep their
            // enum indexes, so the gaps do not shift attribute slots.
            if (teamAE == null || teamAE.C != 12722)
            {
                results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.FutureSignoff, shortDescription, longDescription, states, ActivityStateForAppScope.slate, "ic_activity_slate.png")
                {
                    isDefaultVisible = includeFutureSignoffByDefault
                });
            }

            shortDescription = "In Progress";
            longDescription = "assigned to Team Members and awaiting submission";
            states = new List<int>() { 2, 9 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.InProgress, shortDescription, longDescription, states, ActivityStateForAppScope.dodger_blue, "ic_activity_blue.png"));

            shortDescription = "Flagged To Team";
            longDescription = "flagged for your attention";
            states = new List<int>() { 4, 8 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.FlaggedToTL, shortDescription, longDescription, states, ActivityStateForAppScope.red, "ic_activity_red.png"));


            shortDescription = "Escalated To Project";
            longDescription = "activities escalated to Project Control";
            states = new List<int>() { 5 };
            if (teamAE == null || teamAE.C != 12722)
            {
                results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.FlaggedToPC, shortDescription, longDescription, states, ActivityStateForAppScope.dark_orange, "ic_activity_orange.png"));
            }

            shortDescription = "Requires Checking";
            longDescription = "submitted activities that require checking by you";
            states = new List<int>() { 13, 3 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.RequiresChecking, shortDescription, longDescription, states, ActivityStateForAppScope.gold, "ic_activity_gold.png"));

            shortDescription = "Awaiting Final Acceptance";
            longDescription = "checked and awaiting sign-offs/final acceptance by Project Control";
            states = new List<int>() { 6, 11 };
            if (teamAE == null || teamAE.C != 12722)
            {
                results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.CompletedAwaitingFinalApproval, shortDescription, longDescription, states, ActivityStateForAppScope.lime, "ic_activity_lime.png"));
            }

            shortDescription = "Accepted";
            longDescription = "completed and accepted by Project Control";
            states = new List<int>() { 7 };
            // Accepted activities are hidden by default in projects flagged
            // IsOpsAndMaintenanceProject.
            results.Add(
                new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.CompletedCheckedAndFinalApproved, shortDescription, longDescription, states, ActivityStateForAppScope.dark_green, "ic_activity_green.png")
                {
                    isDefaultVisible = !isOpsAndMaintenanceProj
                }
            );

            // The deletion group is omitted for any of these four team values and is always hidden
            // by default when present.
            if
            (
                teamAE == null ||
                (
                    teamAE.C != 12722
                    && teamAE.C != 12970
                    && teamAE.C != 12362
                    && teamAE.C != 12494
                )
            )
            {
                shortDescription = "Marked For Deletion";
                longDescription = "pending final deletion";
                states = new List<int>() { 16 };
                results.Add(
                    new ActivityStateForAppScope((int)ActivityStateForAppScope.TL_Index.ToBeDeleted, shortDescription, longDescription, states, ActivityStateForAppScope.black, "ic_activity_black.png")
                    {
                        isDefaultVisible = false
                    }
                );
            }
            // TL slots start at 7: Unassigned (index 1) reads 7 and 8, Accepted (index 8) reads 21
            // and 22, and Marked For Deletion (index 9) reads 23 and 24.
            UpdateWithCustomisedDescriptions(results, teamAE, 7);

            return results;
        }

        /// <summary>
        /// Each group's index picks a pair of parentAE.SystemAtts: the short name at firstIndex + 2
        /// × (index − 1) and the description right after it. An attribute that is null, has no
        /// DataRec or holds an empty string leaves that text unchanged, and a null parent returns
        /// at once.
        /// </summary>
        private static void UpdateWithCustomisedDescriptions(List<ActivityStateForAppScope> results, Base.Objects.Obj parentAE, int firstIndex)
        {
            if (parentAE == null)
                return;

            Base.Objects.DataAtt attShortName = null;
            Base.Objects.DataAtt attDescription = null;

            foreach (ActivityStateForAppScope result in results)
            {
                var ix_base0 = result.index - 1;
                var ix = firstIndex + 2 * ix_base0;
                // Results are in ascending index order, so once a pair falls past the end every
                // later pair would too, and the method returns instead of skipping. Example: with
                // 20 attributes and firstIndex 9, Approved (index 6) needs 19 and 20, so the loop
                // ends there after groups 1 to 5 are updated.
                if (ix + 1 > parentAE.SystemAtts.Count - 1)
                    return;

                attShortName = parentAE.SystemAtts[ix];
                attDescription = parentAE.SystemAtts[ix + 1];

                if (attShortName != null && attShortName.DataRec != null && attShortName.DataRec.vString() != "")
                    result.short_name = attShortName.DataRec.vString();

                if (attDescription != null && attDescription.DataRec != null && attDescription.DataRec.vString() != "")
                    result.long_description = attDescription.DataRec.vString();
            }
        }

        /// <summary>
        /// The six TM groups are never customised, since no UpdateWithCustomisedDescriptions call
        /// follows, and states 12, 13 and 16 fall in no TM group.
        /// </summary>
        public static List<ActivityStateForAppScope> GetStates_TM_AE(Base.Objects.Team teamAE)
        {
            var results = new List<ActivityStateForAppScope>();

            string shortDescription = "Assigned";
            string longDescription = "assigned to you";
            var states = new List<int>() { 2 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TM_Index.Assigned, shortDescription, longDescription, states, ActivityStateForAppScope.dodger_blue, "ic_activity_blue.png"));

            shortDescription = "Returned";
            longDescription = "activities returned to you by your Team Leader";
            states = new List<int>() { 9 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TM_Index.Returned, shortDescription, longDescription, states, ActivityStateForAppScope.dodger_blue, "ic_activity_return_blue.png"));

            shortDescription = "Awaiting Checking";
            longDescription = "activities completed by you and awaiting checking";
            states = new List<int>() { 3 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TM_Index.AwitingChecking, shortDescription, longDescription, states, ActivityStateForAppScope.gold, "ic_activity_gold.png"));

            shortDescription = "Approved";
            longDescription = "activities completed by you and approved";
            states = new List<int>() { 11, 6, 7 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TM_Index.Approved, shortDescription, longDescription, states, ActivityStateForAppScope.dark_green, "ic_activity_green.png"));

            shortDescription = "Flagged";
            longDescription = "flagged activities";
            states = new List<int>() { 4, 5, 8 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TM_Index.Flagged, shortDescription, longDescription, states, ActivityStateForAppScope.red, "ic_activity_red.png"));

            shortDescription = "Other";
            longDescription = "other activities";
            states = new List<int>() { 1, 10, 15 };
            results.Add(new ActivityStateForAppScope((int)ActivityStateForAppScope.TM_Index.Other, shortDescription, longDescription, states, ActivityStateForAppScope.red, "ic_activity_grey.png"));

            return results;
        }

        /// <summary>
        /// A null list gives a new empty list; otherwise the indexes come back in list order, with
        /// duplicates kept.
        /// </summary>
        public static List<int> GetGroupedStateIndexes(List<ActivityStateForAppScope> groupedActivityStates)
        {
            if (groupedActivityStates == null)
                return new List<int>();

            return groupedActivityStates.Select(x => x.index).ToList();
        }

    }
}
