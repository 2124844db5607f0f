/*
 * Fetches the activity instances linked to one object id from the API, converts each to the base
 * ActivityInstance type and returns them sorted by descending id. The local hooks do nothing: the
 * read returns null and the write ignores its arguments, so this list comes only from the API. The
 * route uses the same Mobile_ActivityDetails debug constant as the activity load and wrapper
 * routes.
 */
using Telbevex.Base.Objects;
using Telbevex.Base.External;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.TrafficRouter.BaseSQLite.S2B;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class SimObjectRelatedActivitiesRoute : BaseTrafficRoute<List<ActivityInstance>>
    {
        /// <summary>
        /// Read at call time, so it can be changed between calls.
        /// </summary>
        public int xo_id { get; set; }

        public SimObjectRelatedActivitiesRoute(BasicAEParams aeParams, int xo_id) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_ActivityDetails)
        {
            this.xo_id = xo_id;
        }

        /// <summary>
        /// Builds the converted list, then sorts by id descending; for example ids 12, 40 and 7
        /// come back as 40, 12, 7.
        /// </summary>
        public override async Task<List<ActivityInstance>> GetFromApiAsync()
        {
            // Go online.  Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance results = await aeParams.pipeline.api.SimObjectRelatedActivities_GETAsync(aeParams.pipeline.currentUser.id, aeParams.project_id, aeParams.teamTelbevex_id, xo_id);

            // Handler.
            if (results == null)
            {
                // A null reply returns null without merging call info.
                return null;
            }

            // Save the call info.
            callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(results.Item1));

            // Results of the call are best as a base class:
            List<ActivityInstance> baseresults = new List<ActivityInstance>();
            foreach (Telbevex_Base_Objects_ActivityInstance obj in results.Item2)
            {
                baseresults.Add(A2B_Obj.Go(obj));
            }

            // Newest first.
            return baseresults.OrderByDescending(x => x.id).ToList();
        }

        public override async Task<List<ActivityInstance>> GetFromSqlAsync()
        {
            // No local copy exists, so nothing is read from SQLite.
            return null;
        }

        public override async Task UpdateSqlAsync(List<ActivityInstance> existing, List<ActivityInstance> fresh)
        { }
    }
}
