/*
 * Auto-keyed row pairing one TeamTelbevex_id with one TeamAE_id.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class TeamTelbevexTeamAE
    {
        [AutoIncrement, PrimaryKey]
        public int idKey { get; set; }

        public int TeamTelbevex_id { get; set; }
        public int TeamAE_id { get; set; }

    }
}
