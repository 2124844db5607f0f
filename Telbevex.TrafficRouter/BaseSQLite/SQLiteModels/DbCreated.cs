/*
 * Single-row marker whose Version drives the LorvoTecDbContext upgrade steps; it declares no key.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class DbCreated
    {
        public bool isCreated { get; set; }
        public int Version { get; set; }
    }
}
