/*
 * Auto-keyed top-level pivot row. The version 4 upgrade drops and recreates this table, so
 * existing rows are lost when that step runs.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class PivotTopNode
    {
        [PrimaryKey, AutoIncrement]
        public int idKey { get; set; }

        public int a { get; set; }
        public string d { get; set; }
        public int obj_id { get; set; }
        public int pt_id { get; set; }
        public string rawValue { get; set; }
        public int seq_id { get; set; }
        public string stateCount { get; set; }

        public int userRole { get; set; }

        public bool hadChildren { get; set; }
    }
}
