/*
 * Auto-keyed row recording one boolean sign-off for a DataAtt_id within the change set named by
 * ChangeSet_id.
 */
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class ChangeSet_SignOff
    {
        [AutoIncrement, PrimaryKey]
        public int id { get; set; }

        public int ChangeSet_id { get; set; }
        public int DataAtt_id { get; set; }
        public bool SignOffValue { get; set; }
    }
}
