/*
 * Obj subclass stored in its own table; PipelineSQLite keeps currentUser here as a single row.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class MostRecentUser : Obj
    {
    }
}
