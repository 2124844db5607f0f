/*
 * Searches server objects with a free-text query and returns them as base XObj items. Only the API
 * hook does real work: the local read returns null and the local write does nothing, so search
 * results are never stored in SQLite.
 */
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.TrafficRouter.BaseSQLite.S2B;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class SearchForSimObjectsRoute : BaseTrafficRoute<List<XObj>>
    {
        /// <summary>
        /// Fixed at construction; searching for another query needs a new route.
        /// </summary>
        private string _query;

        public SearchForSimObjectsRoute(BasicAEParams aeParams, string query) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_Search)
        {
            _query = query;
        }

        /// <summary>
        /// The current user's id is taken from the pipeline, not from aeParams.user_id.
        /// </summary>
        public override async Task<List<XObj>> GetFromApiAsync()
        {
            // Go online.  Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_XObj results = await aeParams.pipeline.api.SearchForSimObject_GETAsync(aeParams.pipeline.currentUser.id, aeParams.project_id, aeParams.teamTelbevex_id, _query);

            // Handler.
            if (results == null)
            {
                // A null reply returns null without merging call info.
                return null;
            }

            // Save the call info.
            callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(results.Item1));

            // Results of the call are best as a base class:
            List<XObj> baseresults = new List<XObj>();
            foreach (Telbevex_Base_External_XObj obj in results.Item2)
            {
                baseresults.Add(A2B_External.Go(obj));
            }

            // An empty server list gives an empty list, so null is returned only when the whole
            // reply is null.
            return baseresults;
        }

        public override async Task<List<XObj>> GetFromSqlAsync()
        {
            // There is no local copy of search results to read.
            return null;
        }

        public override async Task UpdateSqlAsync(List<XObj> existing, List<XObj> fresh)
        {}
    }
}
