/*
 * Converts generated result rows, whose type names spell out their source namespace, into the
 * domain row types used by the router. Each conversion is an overload of Go chosen by the
 * argument's static type, so callers write Go(x) for any supported row and the compiler picks the
 * mapping. Single-row overloads copy fields one by one. Fields read through .Value are treated as
 * required, while strings and directly copied fields pass through as they are. List overloads loop
 * over their input and call the single-row overload, nested parts go to A2B_Obj and A2B_Rel, and
 * no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevex.Base.DataResults;
using Telbevex.Base.DataResults.DAD;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseCore;
using Operations = Telbevex.Base.DataResults.Operations;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_DataResults
    {
        /// <summary>
        /// Every activity pivot field except D is read through .Value, so each one is treated as
        /// required in the source row.
        /// </summary>
        public static spPivot_Activities2_Row Go(Telbevex_Base_DataResults_spPivot_Activities2_Row a)
        {
            spPivot_Activities2_Row o = new spPivot_Activities2_Row();
            o.id = a.Id.Value;
            o.B = a.B.Value;
            o.C = a.C.Value;
            o.D = a.D;
            o.E = a.E.Value;
            o.Ruleset_id = a.Ruleset_id.Value;
            o.Seq = a.Seq.Value;
            return o;
        }

        /// <summary>
        /// D is copied as it is; the ruleset, sequence, level and final-level fields go through
        /// .Value and are required.
        /// </summary>
        public static spPivot_Folders2_Row Go(Telbevex_Base_DataResults_spPivot_Folders2_Row a)
        {
            spPivot_Folders2_Row o = new spPivot_Folders2_Row();
            o.D = a.D;
            o.Ruleset_id = a.Ruleset_id.Value;
            o.Ruleset_b = a.Ruleset_b.Value;
            o.Seq = a.Seq.Value;
            o.Level = a.Level.Value;
            o.isFinalLevel = a.IsFinalLevel.Value;
            return o;
        }

        public static spGetWhoLastModifiedData_Row Go(Telbevex_Base_DataResults_spGetWhoLastModifiedData_Row a)
        {
            if (a == null)
            {
                return null;
            }

            // Arguments go to the constructor by position: the id, the DateTime part of
            // LastModified, then the user name and user id.
            return new spGetWhoLastModifiedData_Row(a.IdD.Value, a.LastModified.Value.DateTime, a.UserName, a.UserId);
        }


        public static spPivot_GetStateCounts_Row Go(Telbevex_Base_DataResults_spPivot_GetStateCounts_Row a)
        {
            if (a == null)
            {
                return null;
            }

            // ToList gives the result its own list, so later changes to the source's
            // Activity_State sequence do not show up in it.
            return new spPivot_GetStateCounts_Row()
            {
                Activity_State = a.Activity_State.ToList(),
                Attrib_Value = a.Attrib_Value,

            };
        }

        public static DADTree_Row Go(Telbevex_Base_DataResults_DAD_DADTree_Row a)
        {
            if (a == null)
            {
                return null;
            }

            DADTree_Row o = new DADTree_Row();

            o.B = a.B.Value;
            o.C = a.C.Value;
            o.D = a.D;
            o.E = a.E.Value;
            o.id = a.Id.Value;

            o.LocationString = a.LocationString;
            o.TypeString = a.TypeString;
            o.IconString = a.IconString;
            o.LayerString = a.LayerString;

            // LastModified is optional: with no source value the row keeps its default.
            // HasChildren below is read through .Value and is required.
            if (a.LastModified.HasValue)
            {
                o.LastModified = a.LastModified.Value.DateTime;
            }

            o.HasChildren = a.HasChildren.Value;

            return o;
        }



        public static spGetInboxes_Inbox Go(Telbevex_Base_DataResults_spGetInboxes_Inbox a)
        {
            if (a == null)
            {
                return null;
            }

            // The activities are converted through A2B_Obj.Go, while the index and total count are
            // required values.
            return new spGetInboxes_Inbox()
            {
                Activities = A2B_Obj.Go(a.Activities),
                ActivityStateForAppScopeIndex = a.ActivityStateForAppScopeIndex.Value,
                TotalCount = a.TotalCount.Value
            };
        }

        /// <summary>
        /// A null list gives null and an empty list gives an empty one. Order is kept, and a null
        /// element becomes a null entry because the single-item Go returns null for it.
        /// </summary>
        public static List<spGetInboxes_Inbox> Go(IList<Telbevex_Base_DataResults_spGetInboxes_Inbox> a)
        {
            if (a == null)
            {
                return null;
            }

            List<spGetInboxes_Inbox> o = new List<spGetInboxes_Inbox>();

            foreach (Telbevex_Base_DataResults_spGetInboxes_Inbox x in a)
            {
                o.Add(Go(x));
            }

            return o;
        }

        public static spTeamsValidity_Row Go(Telbevex_Base_DataResults_spTeamsValidity_Row a)
        {
            if (a == null)
            {
                return null;
            }

            spTeamsValidity_Row o = new spTeamsValidity_Row();
            o.Activity_id = a.Activity_id.Value;
            o.Activity_D = a.Activity_D;
            o.CurrState = a.CurrState.Value;
            o.ExecPassed = a.ExecPassed.Value;

            // team_ai is set only when the source has one, so a missing team leaves the result's
            // field at its default instead of passing null into A2B_Rel.Go.
            if (a.Team_ai != null)
            {
                o.team_ai = A2B_Rel.Go(a.Team_ai);
            }

            return o;
        }

        /// <summary>
        /// Works like the inbox list overload: null stays null, order is kept, and each element is
        /// mapped by the single-row Go.
        /// </summary>
        public static List<spTeamsValidity_Row> Go(IList<Telbevex_Base_DataResults_spTeamsValidity_Row> a)
        {
            if (a == null)
            {
                return null;
            }

            List<spTeamsValidity_Row> o = new List<spTeamsValidity_Row>();

            foreach (Telbevex_Base_DataResults_spTeamsValidity_Row x in a)
            {
                o.Add(Go(x));
            }

            return o;
        }

        public static ActivityStateTimelineRow Go(Telbevex_Base_DataResults_ActivityStateTimelineRow a)
        {
            if (a == null)
            {
                return null;
            }

            ActivityStateTimelineRow o = new ActivityStateTimelineRow();
            // A missing snapshot date becomes DateTime.MinValue rather than failing, unlike State
            // and ActivityCount, which are read through .Value.
            o.SnapshotDate = a.SnapshotDate?.DateTime ?? DateTime.MinValue;
            o.State = a.State.Value;
            o.ActivityCount = a.ActivityCount.Value;
            return o;
        }

        /// <summary>
        /// Null input gives null; otherwise the result holds one converted row per source row, in
        /// the same order.
        /// </summary>
        public static List<ActivityStateTimelineRow> Go(IList<Telbevex_Base_DataResults_ActivityStateTimelineRow> a)
        {
            if (a == null)
            {
                return null;
            }

            List<ActivityStateTimelineRow> o = new List<ActivityStateTimelineRow>();

            foreach (Telbevex_Base_DataResults_ActivityStateTimelineRow x in a)
            {
                o.Add(Go(x));
            }

            return o;
        }
        public static Operations.spOps_Kpis_Row Go(Telbevex_Base_DataResults_Operations_spOps_Kpis_Row a)
        {
            if (a == null) {
                return null;
            }

            // The counts are required, but MaxDaysOverdue and AvgDaysOverdue are copied without
            // .Value, so a missing value carries through instead of failing the conversion.
            return new Operations.spOps_Kpis_Row()
            {
                TotalActivities = a.TotalActivities.Value,
                ActiveCount     = a.ActiveCount.Value,
                FlaggedCount    = a.FlaggedCount.Value,
                AcceptedCount   = a.AcceptedCount.Value,
                OverdueCount    = a.OverdueCount.Value,
                AtRiskCount     = a.AtRiskCount.Value,
                OnTrackCount    = a.OnTrackCount.Value,
                NoDueDateCount  = a.NoDueDateCount.Value,
                MaxDaysOverdue  = a.MaxDaysOverdue,
                AvgDaysOverdue  = a.AvgDaysOverdue,
            };
        }

        public static Operations.spOps_AgingBucket_Row Go(Telbevex_Base_DataResults_Operations_spOps_AgingBucket_Row a)
        {
            if (a == null) {
                return null;
            }

            // As with the KPI row, MaxDaysOverdue is copied as it is, while the bucket order,
            // count and total days are required; BucketLabel passes through unchanged.
            return new Operations.spOps_AgingBucket_Row()
            {
                BucketOrder       = a.BucketOrder.Value,
                BucketLabel       = a.BucketLabel,
                ActivityCount     = a.ActivityCount.Value,
                TotalDaysOverdue  = a.TotalDaysOverdue.Value,
                MaxDaysOverdue    = a.MaxDaysOverdue,
            };
        }

        /// <summary>
        /// Null gives null; each bucket is mapped in turn, keeping the source order.
        /// </summary>
        public static List<Operations.spOps_AgingBucket_Row> Go(IList<Telbevex_Base_DataResults_Operations_spOps_AgingBucket_Row> a)
        {
            if (a == null) {
                return null;
            }

            List<Operations.spOps_AgingBucket_Row> o = new List<Operations.spOps_AgingBucket_Row>();

            foreach (var x in a)
            {
                o.Add(Go(x));
            }

            return o;
        }
    }
}
