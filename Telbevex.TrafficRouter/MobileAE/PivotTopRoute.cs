/*
 * Fetches a pair of pivot nodes for one pivot id, user role and set of grouped state indexes,
 * either from the remote API or from the local SQLite store, and writes the second node back
 * locally. The constructor fixes these filter values for the life of the route. GetFromApiAsync
 * logs the parameters into callinfo, calls the API with the current user, project and team ids,
 * merges the returned call info, and converts each node that is present. The SQLite read and
 * replace both deal only with the second node, keyed by pivot id, role and state list.
 */
using static Telbevex.Base.TelbevexConstants;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.MobileUser;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Threading.Tasks;


namespace Telbevex.TrafficRouter.MobileAE
{


    /// <summary>
    /// Item1 of the result tuple comes from the API's Item2 and Item2 from its Item3; either slot
    /// may be null.
    /// </summary>
    public class PivotTopRoute : BaseTrafficRoute<Tuple<PivotNode_ForMobile, PivotNode_ForMobile>>
    {


        /* ------------------------------------------------------------------ */
        /* Class properties. */
        /* ------------------------------------------------------------------ */

        public int pt_id { get; set; }

        /// <summary>
        /// Sent to the API as its integer value and passed unchanged to the SQLite read and
        /// replace.
        /// </summary>
        public TelbevexRoles userRole { get; set; }

        /// <summary>
        /// Sent to the API as a comma-joined string, so list order shows in the request, and passed
        /// as a list to the SQLite functions.
        /// </summary>
        public System.Collections.Generic.List<int> groupedStateIndexesForRole { get; set; }

        /// <summary>
        /// Sent to the API only; the SQLite read and replace do not take it.
        /// </summary>
        public bool showCompleted { get; set; }


        /* ------------------------------------------------------------------ */
        /* Class constructor. */
        /* ------------------------------------------------------------------ */

        public PivotTopRoute(BasicAEParams aeParams, int pt_id, TelbevexRoles userRole, System.Collections.Generic.List<int> groupedStateIndexesForRole, bool showCompleted)
            : base(aeParams, aeParams.pipeline.debugConstants.Mobile_BrowsePivot)
        {
            this.pt_id = pt_id;
            this.userRole = userRole;
            this.groupedStateIndexesForRole = groupedStateIndexesForRole;
            this.showCompleted = showCompleted;
        }


        /* ------------------------------------------------------------------ */
        /* Communication methods. */
        /* ------------------------------------------------------------------ */

        // 1) [API]
        public override async Task<Tuple<PivotNode_ForMobile, PivotNode_ForMobile>> GetFromApiAsync()
        {

            // For example, [2, 5, 7] becomes "2,5,7", and an empty list becomes an empty string; a
            // null list makes string.Join throw before any call is made.
            string states = string.Join(",", groupedStateIndexesForRole);


            // A) Append an initial log to the callinfo object based on the params provided.
            this.callinfo.timestamps.Add(new Tuple2_DoubleString(
                0.0,
                $"Calling API with additional params: pt_id: {this.pt_id}, userRole: {(int)this.userRole}, states: {states}, showCompleted: {this.showCompleted}"
            ));

            // B) Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM apiResult = 
                await this.aeParams.pipeline.api.PivotTop_GETAsync(
                    this.aeParams.pipeline.currentUser.id, 
                    this.aeParams.pipeline.telbevexCaptu.project.id, 
                    this.aeParams.pipeline.telbevexCaptu.team.id, 
                    this.pt_id, 
                    (int)this.userRole, 
                    states, 
                    this.showCompleted
                    );

            // C) If the result was null, return a null.
            if (apiResult == null)
            {
                // Callers get null here rather than a tuple of nulls, and callinfo is not merged.
                return null;
            }


            // D) Update our call info.
            this.callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(apiResult.Item1));


            // E) Process the PivotNodes we received.
            PivotNode_ForMobile by = null;
            // Each node is converted separately, so a missing Item2 or Item3 leaves only its own
            // slot null.
            PivotNode_ForMobile ch = null;
            if (apiResult.Item2 != null)
            {
                by = A2B_Pivot.Go(apiResult.Item2, this.pt_id);
            }
            if (apiResult.Item3 != null)
            {
                // The pivot id is passed into each conversion along with the API node.
                ch = A2B_Pivot.Go(apiResult.Item3, this.pt_id);
            }


            // Return.
            return new Tuple<PivotNode_ForMobile, PivotNode_ForMobile>(by, ch);
        }


        // 2) [SQL LIB]
        public override async Task<Tuple<PivotNode_ForMobile, PivotNode_ForMobile>> GetFromSqlAsync()
        {
            // Only the children node is stored locally, so this read fills Item2 to match the
            // layout that GetFromApiAsync returns.
            var dtn = await PivotTopFunctions.GetAsync(this.aeParams.pipeline.db2.db, this.pt_id, this.userRole, this.groupedStateIndexesForRole);
            // Item1 is always null on this path because the first node is never written to SQLite.
            return new Tuple<PivotNode_ForMobile, PivotNode_ForMobile>(null, dtn);
        }


        // 3) [SQL LIB]
        public override async Task UpdateSqlAsync(Tuple<PivotNode_ForMobile, PivotNode_ForMobile> existing, Tuple<PivotNode_ForMobile, PivotNode_ForMobile> fresh)
        {
            // We only want to write the "children" to the SQL database.
            await PivotTopFunctions.ReplaceAsync(this.aeParams.pipeline.db2.db, this.pt_id, this.userRole, this.groupedStateIndexesForRole, fresh?.Item2);
        }

    }

}
