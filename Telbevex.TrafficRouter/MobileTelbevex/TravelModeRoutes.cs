/*
 * Reads and writes the most recent travel-mode sync record for one project and team pair in the
 * local SQLite database, logging to its own callinfo. Unlike the routes, it has no API step and
 * uses pipeline.db1 as it is already set.
 */
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    public class TravelModeRoutes
    {
        private int proj_id;
        private int team_id;
        public Telbevex.Base.TrafficRouterCallInfo callinfo;
        private PipelineMobileTelbevex pipeline;

        public TravelModeRoutes(PipelineMobileTelbevex pipeline, int proj_id, int team_id)
        { 
            this.pipeline = pipeline;
            this.callinfo = new Telbevex.Base.TrafficRouterCallInfo(GetType().Name ?? "");

            this.proj_id = proj_id;
            this.team_id = team_id;
        }

        public async Task<BaseSQLite.SQLiteModels.TravelModeMostRecentSync> GetLastRecordAsync()
        {
            // Filters by the proj_id and team_id fixed at construction, so a different pair needs
            // a new instance.
            return await TravelModeFunctions.GetLatestAsync(pipeline.db1.db, this.callinfo, proj_id, team_id);
        }

        public async Task InsertNewRecord(int number_of_activities, string message)
        {
            BaseSQLite.SQLiteModels.TravelModeMostRecentSync upd = new BaseSQLite.SQLiteModels.TravelModeMostRecentSync()
            { 
                proj_id = proj_id,
                team_id = team_id,
                number_of_activities = number_of_activities,
                message = message,
                ticks = DateTime.Now.Ticks
            };
            await TravelModeFunctions.InsertAsync(this.pipeline.db1.db, this.callinfo, upd);            
        }
    }
}
