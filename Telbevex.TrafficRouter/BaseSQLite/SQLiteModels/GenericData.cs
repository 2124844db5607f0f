/*
 * Auto-keyed text value linked to a parent by Parent_id and an integer Parent_Type, and ordered by
 * Seq.
 */
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class GenericData
    {
        [AutoIncrement, PrimaryKey]
        public int idKey { get; set; }

        public int Parent_id { get; set; }

        public int Parent_Type { get; set; }

        public string Value { get; set; }
        public int Seq { get; set; }
    }
}
