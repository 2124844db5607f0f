/*
 * Loads one pivot node for the mobile app, keyed by pivot id, role, grouped state indexes, parent
 * values, a per-user restriction and a completed-items flag. The API path joins the state indexes
 * into a comma list, logs every parameter into callinfo, calls the pivot route and converts the
 * reply using the pivot id. The SQL paths pass the same keys, apart from showCompleted, to
 * PivotBrowseFunctions, so a node is read and stored under that key set. All keys are settable
 * properties, so changing one between calls changes both the API request and the local lookup.
 */
using static Telbevex.Base.TelbevexConstants;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.MobileUser;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class PivotBrowseRoute : BaseTrafficRoute<PivotNode_ForMobile>
    {
        public int pt_id { get; set; }
        public TelbevexRoles userRole { get; set; }
        public string parentValues { get; set; }
        public bool restrictToJustThisUser { get; set; }
        /// <summary>
        /// Must not be null, because string.Join in GetFromApiAsync receives it directly.
        /// </summary>
        public List<int> groupedStateIndexesForRole { get; set; }
        /// <summary>
        /// Sent only to the API; the local read and write do not take it.
        /// </summary>
        public bool showCompleted { get; set; }

        public PivotBrowseRoute(BasicAEParams aeParams, int pt_id, TelbevexRoles userRole, List<int> groupedStateIndexesForRole, string parentValues, bool restrictToJustThisUser, bool showCompleted) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_BrowsePivot)
        {
            this.pt_id = pt_id;
            this.userRole = userRole;
            this.parentValues = parentValues;
            this.restrictToJustThisUser = restrictToJustThisUser;
            this.groupedStateIndexesForRole = groupedStateIndexesForRole;
            this.showCompleted = showCompleted;
        }

        /// <summary>
        /// Example: indexes [2, 5, 7] are sent as "2,5,7" and the role as its integer value; the
        /// zero-valued timestamp entry records these parameters before the call.
        /// </summary>
        public override async Task<PivotNode_ForMobile> GetFromApiAsync()
        {
            // We call the route to get this data.
            string stateIndexes = string.Join(",", groupedStateIndexesForRole);

            // Log some info on this call.
            callinfo.timestamps.Add(new Tuple2_DoubleString(0, $"Calling API with additional params: pt_id: {pt_id}, userRole: {(int)userRole}, states: {stateIndexes}, parentValues: {parentValues}, restrictToJustThisUser: {restrictToJustThisUser}, showCompleted: {showCompleted}"));

            // Call the route.
            var results = await aeParams.pipeline.api.PivotNode_GETAsync(aeParams.user_id, aeParams.project_id, aeParams.teamTelbevex_id, pt_id, (int)userRole, stateIndexes, parentValues, restrictToJustThisUser, showCompleted);

            // Handler.
            if (results == null)
            {
                // A null reply returns null without merging any call info.
                return null;
            }

            // Save the call info.
            callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(results.Item1));

            // Convert the results.
            PivotNode_ForMobile baseresults = A2B_Pivot.Go(results.Item2, pt_id);

            // Return the results.
            return baseresults;
        }

        /// <summary>
        /// The cached node is looked up with the same key set that UpdateSqlAsync stores it under.
        /// </summary>
        public override async Task<PivotNode_ForMobile> GetFromSqlAsync()
        {
            // Go local.
            return await PivotBrowseFunctions.GetAsync(aeParams.pipeline.db2.db, pt_id, restrictToJustThisUser, userRole, parentValues, groupedStateIndexesForRole);
        }

        public override async Task UpdateSqlAsync(PivotNode_ForMobile existing, PivotNode_ForMobile fresh)
        {
            // Both existing and fresh go along with the key set, leaving the merge to
            // PivotBrowseFunctions.UpdateAsync.
            await PivotBrowseFunctions.UpdateAsync(aeParams.pipeline.db2.db, pt_id, restrictToJustThisUser, userRole, parentValues, groupedStateIndexesForRole, existing, fresh);
        }
    }
}
