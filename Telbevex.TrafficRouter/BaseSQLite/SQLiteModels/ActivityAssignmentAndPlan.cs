/*
 * Row type holding integer ids and a Seq order, keyed by an idKey that SQLite assigns on insert.
 */
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class ActivityAssignmentAndPlan
    {
        [PrimaryKey, AutoIncrement]
        public int idKey { get; set; }

        public int Activity_id { get; set; }
        public int Seq { get; set; }

        public int ParentAE_id { get; set; }
        public int AssignmentRel_id { get;set; }
        public int ProjectPlan_id { get; set; }
        public ActivityAssignmentAndPlan()
        {
        }
    }
}
