/*
 * Reads the whole ChangeSetTransaction table into a list, with no filter and no ordering.
 */
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System.Collections.Generic;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;

public static class TransactionFunctions
{
    public static async System.Threading.Tasks.Task<List<ChangeSetTransaction>> GetEverythingInTable(SQLite.SQLiteAsyncConnection db)
    {
        var qry2 = db.Table<ChangeSetTransaction>();
        return await qry2.ToListAsync();
    } 
}
