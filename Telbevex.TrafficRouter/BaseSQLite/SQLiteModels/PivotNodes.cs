/*
 * Auto-keyed pivot node row. LorvoTecDbContext drops and recreates this table in its version 3 and
 * version 4 upgrades, so rows stored before those steps are discarded rather than migrated.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class PivotNode_ForSqlite
    {
        [PrimaryKey, AutoIncrement]
        public int idKey { get; set; }

        public bool limit_to_user { get; set; }        // No concern that DB State changes UI
        public int userRole { get; set; }              // No concern that DB State changes UI

        public string parentValues { get; set; }
        public int pt_id { get; set; }
        public string groupedStateIndexesForRole { get; set; }
        public int a { get; set; }
        public string d { get; set; }

        public int obj_id { get; set; }

        public int seq_id { get; set; }

        public string rawValue { get; set; }

        public bool hadChildren { get; set; }
        /// <summary>
        /// Leaves out idKey, a, seq_id, rawValue and hadChildren.
        /// </summary>
        public virtual string ToDebugString()
        {
            return $"pt_id: {pt_id}, limit_to_user: {limit_to_user}, userRole {userRole}, parentValues: {parentValues}, groupedStateIndexesForRole: {groupedStateIndexesForRole}, d {d}, obj_id {obj_id}";
        }
    }
}
