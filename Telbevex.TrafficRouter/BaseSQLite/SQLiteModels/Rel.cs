/*
 * Row keyed by a caller-supplied id, with two ids idP and idC, three integer columns rtA–rtC, a
 * Seq and a hasChildren flag.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class Rel
    {   
        public bool hasChildren { get; set; }

        [PrimaryKey]
        
        public int id { get; set; }
        public int idP { get; set; }
        public int idC { get; set; }
        public int rtA { get; set; }
        public int rtB { get; set; }
        public int rtC { get; set; }
        public int Seq { get; set; }
        
    }
}
