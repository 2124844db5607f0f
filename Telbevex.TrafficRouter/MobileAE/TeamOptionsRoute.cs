/*
 * Reports this device's details and version info to the API, which logs the access and returns the
 * team's options. The route can also read or replace the options cached in SQLite for the same
 * team. Both the API call and the local store use the team id from aeParams, so results are keyed
 * per team.
 */
using Telbevex.Base.Business;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System.Threading.Tasks;


namespace Telbevex.TrafficRouter.MobileAE
{

    public class TeamOptionsRoute : BaseTrafficRoute<TeamOptions>
    {

        // Class inputs.
        private string _deviceDetails;
        /// <summary>
        /// Both inputs are sent only to the API call and play no part in the SQLite read or write.
        /// </summary>
        private string _versionInfo;



        /* /////////////////////////////////////////////////////////////// */
        /* Class construcotr. */
        /* /////////////////////////////////////////////////////////////// */
        public TeamOptionsRoute(BasicAEParams aeParams, string deviceDetails, string versionInfo) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_SelectTeam)
        {
            this._deviceDetails = deviceDetails;
            this._versionInfo = versionInfo;
        }




        /* ----------------------------------------------------------------------------- */
        /* 1) API METHODS. */
        /* ----------------------------------------------------------------------------- */
        public override async Task<TeamOptions> GetFromApiAsync()
        {
            // Unlike the search route, the user id here is taken from aeParams rather than from
            // the pipeline's current user.
            var apiOutput = await this.aeParams.pipeline.api.LogAccessAndReturnTeamOptions_GETAsync(this.aeParams.user_id, this.aeParams.project_id, this.aeParams.teamTelbevex_id, this._deviceDetails, this._versionInfo);
            if (apiOutput == null)
            {
                // Null means no reply, and callinfo is left unchanged.
                return null;
            }
            this.callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(apiOutput.Item1));
            // The API's second item is converted directly into the returned TeamOptions.
            return A2B_Business.Go(apiOutput.Item2);
        }

        /* ----------------------------------------------------------------------------- */
        /* 2) SQL METHODS. */
        /* ----------------------------------------------------------------------------- */
        public override async Task<TeamOptions> GetFromSqlAsync()
        {
            // Looks up the stored options by team id alone, so each team has a single cached
            // entry.
            return await TeamOptionsFunctions.GetAsync(this.aeParams.pipeline.db2.db, this.aeParams.teamTelbevex_id);
        }


        /* ----------------------------------------------------------------------------- */
        /* 3) SQL UPDATE METHODS. */
        /* ----------------------------------------------------------------------------- */
        public override async Task UpdateSqlAsync(TeamOptions existing, TeamOptions fresh)
        {
            // The existing value is not consulted; fresh replaces whatever is stored for this team
            // id.
            await TeamOptionsFunctions.ReplaceAsync(this.aeParams.pipeline.db2.db, fresh, this.aeParams.teamTelbevex_id);
        }

    }

}
