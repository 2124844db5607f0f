/*
 * Row of five object ids and five relation ids with no PrimaryKey attribute, so sqlite-net cannot
 * update or delete its rows by key.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class Tier5
    {
        public int o1id { get; set; }
        public int o2id { get; set; }
        public int o3id { get; set; }
        public int o4id { get; set; }
        public int o5id { get; set; }
        public int rel0id { get; set; }
        public int rel1id { get; set; }
        public int rel2id { get; set; }
        public int rel3id { get; set; }
        public int rel4id { get; set; }
    }
}
