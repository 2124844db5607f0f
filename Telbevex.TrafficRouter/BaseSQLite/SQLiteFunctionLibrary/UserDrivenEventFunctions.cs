/*
 * Saves and loads user-driven events that belong to an activity instance. The list overload
 * numbers events from 1 in list order and hands each one to the single-event overload. That
 * overload stores the event's primary-category attribute values and saves each attached blob file.
 * It then upserts the event row with the parent id, the sequence and a comma-joined list of blob
 * ids. GetListForActivityAsync reads the rows back in sequence order and rebuilds each event with
 * its data values and files.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using System.Collections.Generic;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Base = Telbevex.Base;

public static class UserDrivenEventFunctions
{
    public static async System.Threading.Tasks.Task CreateOrUpdateAsync(SQLite.SQLiteAsyncConnection db, Base.TrafficRouterCallInfo callinfo, List<Base.Objects.UserDrivenEvent> base_udes, Base.Objects.ActivityInstance base_parent_ai)
    {
        // we will take as an argument the parent activitity instance, because we don't want empty UserDrivenEvents created without an ActitityInstance
        if ( base_udes != null )
        {
            // The sequence advances even for null entries, which the inner method skips, so [e1,
            // null, e2] stores e1 as 1 and e2 as 3.
            int seq = 1;
            foreach (Base.Objects.UserDrivenEvent ude in base_udes)
            { 
                await CreateOrUpdateAsync(db, callinfo, ude, base_parent_ai, seq);
                seq++;
            }
        }
    }
    internal static async System.Threading.Tasks.Task CreateOrUpdateAsync(SQLite.SQLiteAsyncConnection db, Base.TrafficRouterCallInfo callinfo, Base.Objects.UserDrivenEvent base_ude, Base.Objects.ActivityInstance base_parent_ai, int seq)
    {
        if (base_ude == null)
            return;

        // handle the dataValues
        await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, base_ude.SystemAtts, base_ude.id, Base.Objects.DataAtt.Category.Primary);

        List<int> blob_ids = new();

        if (base_ude.Files != null)
        {
            foreach (var base_blob in base_ude.Files)
            {
                await BlobFileFunctions.CreateOrUpdateAsync(db, callinfo, base_blob, false);
                // The id is read after the blob has been saved.
                blob_ids.Add(base_blob.id);
            }
        }

        {
            // base_parent_ai must be non-null here, because its id becomes the event's parent.
            SQLiteModels.UserDrivenEvent M = S2B_UserDrivenEvent.GoReverse(base_ude, base_parent_ai.id, seq);
            // For example, blobs 4 and 9 give "4,9"; with no files, AttachedFile_ids keeps
            // whatever GoReverse set.
            if (blob_ids.Count > 0)
                M.AttachedFile_ids = string.Join(',', blob_ids);

            // Tries an update first and inserts only when no row was changed.
            var i = await db.UpdateAsync(M);
            if (i == 0)
            {
                await db.InsertAsync(M);
            }
        }
    }

    internal static async System.Threading.Tasks.Task<List<Base.Objects.UserDrivenEvent>> GetListForActivityAsync(SQLite.SQLiteAsyncConnection db, Base.TrafficRouterCallInfo callinfo, int activity_id, bool isDebug)
    {
        var M = await db.Table<SQLiteModels.UserDrivenEvent>().Where(v => v.Activity_id == activity_id).OrderBy(v => v.Sequence_on_Activity).ToListAsync();
        // No events gives null, not an empty list.
        if (M == null || M.Count == 0)
            return null;

        var resultsB = new List<Base.Objects.UserDrivenEvent>();
        foreach (SQLiteModels.UserDrivenEvent sql_ude in M)
        {
            var base_ude = await S2B_UserDrivenEvent.Go(sql_ude);

            // Data values are loaded after conversion, because the converted event carries none
            // from the row itself.
            await ObjFunctions.GetDataValuesForObj(db, base_ude);

            base_ude.Files = await BlobFileFunctions.GetListFromString(db, callinfo, sql_ude.AttachedFile_ids);

            resultsB.Add(base_ude);
        }

        return resultsB;
    }
}
