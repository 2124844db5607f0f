/*
 * Records and looks up travel-mode sync markers. InsertAsync stamps each TravelModeMostRecentSync
 * with the current local time in ticks before inserting it. GetLatestAsync returns the row with
 * the highest ticks for a project and team, or null when there is none.
 */
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Base = Telbevex.Base;

public static class TravelModeFunctions
{
    public static async System.Threading.Tasks.Task InsertAsync(SQLite.SQLiteAsyncConnection db, Base.TrafficRouterCallInfo callinfo, SQLiteModels.TravelModeMostRecentSync item )
    {
        // This overwrites any ticks the caller set, and it uses local time, not UTC.
        item.ticks = DateTime.Now.Ticks;

        await db.InsertAsync(item);
    }
    public static async System.Threading.Tasks.Task<SQLiteModels.TravelModeMostRecentSync> GetLatestAsync(SQLite.SQLiteAsyncConnection db, Base.TrafficRouterCallInfo callinfo, int proj_id, int team_id)
    {
        var latestTrav = await db.Table<TravelModeMostRecentSync>().Where(v => v.proj_id == proj_id && v.team_id == team_id ).OrderByDescending(v => v.ticks).FirstOrDefaultAsync();

        return latestTrav;

    }
}
