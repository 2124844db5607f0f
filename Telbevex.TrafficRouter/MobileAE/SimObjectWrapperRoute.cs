/*
 * Loads a SimObjectWrapper for one object id from the API or from local SQLite through the
 * BaseTrafficRoute hooks. The API hook merges the server call info into the inherited callinfo
 * field and converts the reply with A2B_Composite. The SQL hooks read and create-or-update through
 * SimObjectWrapperFunctions, keyed by xo_id and passed that same callinfo.
 */
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class SimObjectWrapperRoute : BaseTrafficRoute<SimObjectWrapper>
    {
        /// <summary>
        /// Read at call time by every hook, so changing it between calls changes which object is
        /// loaded.
        /// </summary>
        public int xo_id { get; set; }

        public SimObjectWrapperRoute(BasicAEParams aeParams, int xo_id) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_ActivityDetails)
        {
            this.xo_id = xo_id;
        }

        public override async Task<SimObjectWrapper> GetFromApiAsync()
        {
            // Go online.  Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_SimObjectWrapper results = await aeParams.pipeline.api.SimObjectWrapper_GETAsync(aeParams.user_id, aeParams.project_id, aeParams.teamTelbevex_id, xo_id);

            // Handler.
            if (results == null)
            {
                // A null reply returns null before any call info is merged.
                return null;
            }
            
            // Save the call info.
            TrafficRouterCallInfo callInfo = A2B_TrafficRouterCallInfo.Go(results.Item1);
            // The local callInfo is merged into the inherited callinfo field, which the SQL hooks
            // also receive.
            callinfo.AppendAndUpdate(callInfo);

            // Results of the call are best as a base class:
            SimObjectWrapper baseresults = A2B_Composite.Go(results.Item2);

            // Return
            return baseresults;
        }

        public override async Task<SimObjectWrapper> GetFromSqlAsync()
        {
            // Go local.
            return await SimObjectWrapperFunctions.GetAsync(aeParams.pipeline.db2.db, callinfo, xo_id);
        }

        public override async Task UpdateSqlAsync(SimObjectWrapper existing, SimObjectWrapper fresh)
        {
            // existing is not used; the fresh wrapper is written whole through create-or-update.
            await SimObjectWrapperFunctions.CreateOrUpdateAsync(aeParams.pipeline.db2.db, callinfo, fresh);
        }
    }
}
