/*
 * Auto-keyed relation row with parent and child ids, an rtA type and a Seq. RelTypes names seven
 * kinds numbered 1 to 7, and none uses 0.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class XRel
    {
        public enum RelTypes
        {
            ConnPnts = 1,
            RefFiles = 2,
            WiringConns = 3,
            BlockConns = 4,
            ContainedChildren = 5,
            LayerLinks = 6,
            TreeNodes = 7
        }

        [PrimaryKey, AutoIncrement]
        public int pk { get; set; }
        public int idP { get; set; }
        public int idC { get; set; }
        public int rtA { get; set; }
        public int Seq { get; set; }
    }
}
