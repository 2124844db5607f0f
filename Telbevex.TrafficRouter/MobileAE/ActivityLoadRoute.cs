/*
 * Fetches one fully loaded activity for a given activity id and role, either from the mobile API
 * or from the local SQLite store, by overriding the three BaseTrafficRoute hooks. The API hook
 * turns the generated client's tuple into base types and merges the returned call info into the
 * inherited callinfo field. The SQL hooks read and write through ActivityWrapperFunctions with
 * that same callinfo and activity_id.
 */
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.Base.Business;
using System.Linq.Expressions;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class ActivityLoadRoute : BaseTrafficRoute<ActivityFullyLoaded>
    {
        /// <summary>
        /// Settable after construction, so the route can be pointed at another activity; each hook
        /// reads it at call time.
        /// </summary>
        public int activity_id { get; set; }
        /// <summary>
        /// Sent to the API as its integer value; the local SQL hooks do not use it.
        /// </summary>
        public TelbevexConstants.TelbevexRoles userRole { get; private set; }

        public ActivityLoadRoute(BasicAEParams aeParams, TelbevexConstants.TelbevexRoles userRole, int initial_activity_id) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_ActivityDetails)
        {
            activity_id = initial_activity_id;

            this.userRole = userRole;
        }

        public override async Task<ActivityFullyLoaded> GetFromApiAsync()
        {
            // Go online.  Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_ActivityFullyLoaded results = await aeParams.pipeline.api.ActivityFetch_GETAsync(aeParams.user_id, aeParams.project_id, aeParams.teamTelbevex_id, (int)userRole, activity_id);

            // Handler.
            if (results == null)
            {
                // A null reply yields null before callinfo is touched.
                return null;
            }

            // Save the call info.
            TrafficRouterCallInfo callInfo = A2B_TrafficRouterCallInfo.Go(results.Item1);
            // Merges into the inherited callinfo field, not into the local callInfo variable of
            // nearly the same name.
            callinfo.AppendAndUpdate(callInfo);

            // Results of the call are best as a base class:
            ActivityFullyLoaded baseresults = A2B_Composite.Go(results.Item2);

            // Return
            return baseresults;
        }

        public override async Task<ActivityFullyLoaded> GetFromSqlAsync()
        {
            // Go local.
            return await ActivityWrapperFunctions.GetAsync(aeParams.pipeline.db2.db, callinfo, activity_id);
        }

        public override async Task UpdateSqlAsync(ActivityFullyLoaded existing, ActivityFullyLoaded fresh)
        {
            // Only fresh is written; existing is ignored, so the local row is created or
            // overwritten from the API result.
            await ActivityWrapperFunctions.CreateOrUpdateAsync(aeParams.pipeline.db2.db, callinfo, fresh);
        }
    }
}
