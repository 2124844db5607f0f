/*
 * Loads the ad hoc activity templates for the current user, project and team, either from the API
 * or from local SQLite, by overriding the BaseTrafficRoute hooks. The API path converts each
 * generated template object to the base ActivityTemplate type and merges the call info into the
 * shared callinfo field. For the list, the local read passes 0 as the id; the extra overload
 * passes a caller's id and keeps the first match. Writes hand both the existing and the fresh list
 * to AdhocsFunctions.
 */
using Telbevex.Base.Objects;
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
using Telbevex.TrafficRouter.Base;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.TrafficRouter.BaseSQLite.S2B;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class AdhocsRoute : BaseTrafficRoute<List<ActivityTemplate>>
    {
        public AdhocsRoute(BasicAEParams aeParams) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_Adhocs) { }

        public override async Task<List<ActivityTemplate>> GetFromApiAsync()
        {
            // Go online.  Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityTemplate results = await aeParams.pipeline.api.Adhocs_GETAsync(aeParams.user_id, aeParams.project_id, aeParams.teamTelbevex_id);

            // Handler.
            if (results == null)
            {
                return null;
            }

            // Save the call info.
            callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(results.Item1));

            // Results of the call are best as a base class:
            List<ActivityTemplate> baseresults = null;
            // A null payload stays null rather than becoming an empty list, while an empty payload
            // comes back as an empty list.
            if (results.Item2 != null)
            {
                baseresults = new List<ActivityTemplate>();
                foreach (Telbevex_Base_Objects_ActivityTemplate obj in results.Item2)
                {
                    baseresults.Add(A2B_Obj.Go(obj));
                }

            }

            return baseresults;
        }

        public override async Task<List<ActivityTemplate>> GetFromSqlAsync()
        {
            // Go local.
            return await AdhocsFunctions.GetAsync(aeParams.pipeline.db2.db, 0);
        }

        /// <summary>
        /// An empty query result gives null through FirstOrDefault.
        /// </summary>
        public async Task<ActivityTemplate> GetFromSqlAsync(int id)
        {
            return (await AdhocsFunctions.GetAsync(aeParams.pipeline.db2.db, id)).FirstOrDefault();
        }

        public override async Task UpdateSqlAsync(List<ActivityTemplate> existing, List<ActivityTemplate> fresh)
        {
            // Both lists are passed on, leaving the merge of old and new templates to
            // AdhocsFunctions.UpdateAsync.
            await AdhocsFunctions.UpdateAsync(aeParams.pipeline.db2.db, existing, fresh);
        }
    }
}
