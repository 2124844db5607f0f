/*
 * Row of two boolean flags, keyed by an id the caller must supply because it is not
 * auto-incremented.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class ActivityWrapper
    {
        [PrimaryKey]
        public int id { get; set; }
        public bool isActivityDataEntryEnabled { get; set; }
        public bool isDataSignoffsEnabled { get; set; }
    }
}
