/*
 * Auto-keyed sync record for a project and team, holding a time as long ticks, an activity count
 * and a message.
 */
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class TravelModeMostRecentSync
    {
        [PrimaryKey, AutoIncrement]
        public int idKey { get; set; }

        public int proj_id { get; set; }
        public int team_id { get; set; }
        public long ticks { get; set; }

        public int number_of_activities { get; set; }
        public string message { get; set; }
    }
}
