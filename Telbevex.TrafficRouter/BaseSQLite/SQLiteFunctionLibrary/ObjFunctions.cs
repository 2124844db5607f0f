/*
 * Loads, saves and deletes Obj records, converting between the SQLite model and the base object
 * with S2B_Obj. It also removes the Dat rows an object owns, and hands those rows to S2B_Dat for
 * loading onto an object.
 */
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using System;
using System.Collections.Generic;
using SQLiteModels = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using M = Telbevex.Base.MobileUser.PivotNode_ForMobile;
using SQLite;
using System.Threading.Tasks;
using System.Data;
using Module1 = Telbevex.TrafficRouter.BaseSQLite.Module1;
using static Telbevex.TrafficRouter.BaseSQLite.Module1;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class ObjFunctions
    {
        #region one obj
        public static async Task<Obj> GetAsync(SQLiteAsyncConnection db, int id)
        {
            Obj b = null;

            // Returns null when no row has the id.
            var x = await db.Table<SQLiteModels.Obj>().Where(v => v.id == id).FirstOrDefaultAsync();

            if (x != null)
            {
                b = S2B_Obj.Go(x);
            }

            return b;
        }
        #endregion


        public static async Task CreateOrUpdateAsync(SQLiteAsyncConnection db, Obj new_Obj)
        {
            if (new_Obj == null) { return; }

            var n = S2B.S2B_Obj.GoReverse(new_Obj);

            // UpdateAsync matches on the primary key and reports the rows changed, so 0 means the
            // object is new and is inserted instead.
            if (await db.UpdateAsync(n) == 0)
            {
                await db.InsertAsync(n);
            }
        }

        public static async Task DeleteObjAndItsData(SQLiteAsyncConnection db, int id)
        {
            // Every matching row is deleted, however many exist, including none.
            var r = await db.Table<SQLiteModels.Obj>().Where(v => v.id == id).ToListAsync();
            foreach (var item in r)
            {
                await db.DeleteAsync(item);
            }

            // Dat rows are matched on owner id alone, so rows of every category owned by the
            // object are removed.
            var dList = await db.Table<SQLiteModels.Dat>().Where(v => v.idO == id).ToListAsync();
            foreach (var Dat in dList)
            {
                await db.DeleteAsync(Dat);
            }
        }

        public static async Task GetDataValuesForObj(SQLiteAsyncConnection db, Obj o)
        {
            if (o == null) { return; }

            List<SQLiteModels.Dat> resultsM = new List<SQLiteModels.Dat>();
            // Reads the object's Dat rows of every category, then passes them with o to
            // S2B_Dat.Go; a null object returns before any query runs.
            await db.Table<SQLiteModels.Dat>().Where(v => v.idO == o.id).ToListAsync()
            .ContinueWith(t =>
            {
                foreach (var item in t.Result)
                {
                    resultsM.Add(item);
                }
            });
            S2B.S2B_Dat.Go(resultsM, o);
        }
    }
}
