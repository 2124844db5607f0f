/*
 * Runs a free-text activity search through the API for the current user, project and team, and
 * turns each returned item into an ActivityInstance. The query is fixed at construction.
 * GetFromApiAsync merges the API's call info into callinfo first. It then builds the list only
 * when no exception has been recorded and the payload is present. A missing reply gives null,
 * while a failed or empty one gives an empty list.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.Base.A2B_Core;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Telbevex.TrafficRouter.MobileAE
{

    public class SearchForActivitiesRoute : BaseTrafficRoute<List<ActivityInstance>>
    {

        /* /////////////////////////////////////////////////////////////// */
        /* Class vars. */
        /* /////////////////////////////////////////////////////////////// */
        #region Vars
        private string _query;

        #endregion


        /* /////////////////////////////////////////////////////////////// */
        /* Class construcotr. */
        /* /////////////////////////////////////////////////////////////// */
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public SearchForActivitiesRoute(BasicAEParams aeParams, string query) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_Search)
        {
            // Passed through to the API as given; there is no trimming or empty check here.
            _query = query;
        }

        #endregion






        /* ----------------------------------------------------------------------------- */
        /* 1) API METHODS. */
        /* ----------------------------------------------------------------------------- */
        public override async Task<List<ActivityInstance>> GetFromApiAsync()
        {
            // The user id comes from the pipeline's current user, while the project and team ids
            // come from aeParams.
            var apiOutput = await this.aeParams.pipeline.api.SearchForActivities_GETAsync(this.aeParams.pipeline.currentUser.id, this.aeParams.project_id, this.aeParams.teamTelbevex_id, this._query);
            if (apiOutput == null)
            {
                // Null here means no reply at all, which callers can tell apart from an empty
                // result list.
                return null;
            }

            // The merge happens before the result is built, so the exception flag checked below is
            // read only after this call's info has been added.
            this.callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(apiOutput.Item1));

            // Prepare our result.
            var result = new List<ActivityInstance>();
            // When an exception is recorded or the payload is null, the method still returns an
            // empty list, not null.
            if ((!this.callinfo.exceptionEncountered) && (apiOutput.Item2 != null))
            {
                foreach (var a in apiOutput.Item2)
                {
                    // Results are converted one by one in API order, with one ActivityInstance per
                    // returned item.
                    result.Add(A2B_Obj.Go(a));
                }
            }


            // Return our result.
            return result;
        }



        /* ----------------------------------------------------------------------------- */
        /* 2) SQL METHODS. */
        /* ----------------------------------------------------------------------------- */
        public override async Task<List<ActivityInstance>> GetFromSqlAsync()
        {
            return null;
        }


        /* ----------------------------------------------------------------------------- */
        /* 3) SQL UPDATE METHODS. */
        /* ----------------------------------------------------------------------------- */
        public override async Task UpdateSqlAsync(List<ActivityInstance> existing, List<ActivityInstance> fresh)
        {
        }

    }

}
