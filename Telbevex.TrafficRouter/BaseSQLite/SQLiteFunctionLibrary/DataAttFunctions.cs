/*
 * Reads and writes DataAtt objects as Dat rows, keyed by owner id (idO), category (E) and
 * attribute id (idA), and ordered by Seq. A non-system attribute carries system attributes, stored
 * as Dat rows whose owner is that attribute's id and whose category is SystemAttribute. GetAsync
 * and CreateOrUpdateAsync each recurse one level to read or write those nested rows.
 * CreateOrUpdateOrDeleteAsync makes the stored rows for one owner and category match a given list.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using TelbevexSharedBase = Telbevex.Base.TelbevexConstants;
using System;
using System.Collections.Generic;
using System.Data;
using SQLite;
using SQLiteModels = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Module1 = Telbevex.TrafficRouter.BaseSQLite.Module1;
using static Telbevex.TrafficRouter.BaseSQLite.Module1;
using System.Threading.Tasks;
using Telbevex.TrafficRouter.BaseSQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class DataAttFunctions
    {
        #region getters
        /// <summary>
        /// Returns the attributes for one owner and category in Seq order, each converted by
        /// S2B_Dat.Go, with the DataRec values of its stored system attributes merged in.
        /// </summary>
        internal static async Task<List<DataAtt>> GetAsync (SQLiteAsyncConnection db, int parent_id, DataAtt.Category e)
        {
            List<DataAtt> resultsB = new List<DataAtt>();
            List<SQLiteModels.Dat> resultsM = new List<SQLiteModels.Dat>();


            // ContinueWith copies the rows into resultsM, and because the whole chain is awaited,
            // the list is complete before the loop below reads it.
            await db.Table<SQLiteModels.Dat>().Where(v => v.idO == parent_id && v.E == (int)e).OrderBy(v => v.Seq).ToListAsync()
            .ContinueWith(t =>
            {
                foreach (var item in t.Result)
                {
                    resultsM.Add(item);
                }
            });

            DataAtt a;
            foreach (var resultM in resultsM)
            {
                a = S2B.S2B_Dat.Go(resultM);

                // System attributes are looked up with the attribute's own id as owner; the
                // recursive call uses SystemAttribute, which skips this branch, so nesting stops
                // at one level.
                if (e != DataAtt.Category.SystemAttribute)
                {
                    List<DataAtt> q = await GetAsync(db, a.id, DataAtt.Category.SystemAttribute);
                    if (q != null)
                    {
                        if (a.SystemAtts.Count == 0) { a.SystemAtts = q; } // stored under the activity's category, the att has no template list of its own
                        // When the attribute already has a system-attribute list, only DataRec is
                        // copied, onto entries with a matching id. Stored rows with no matching
                        // entry are dropped, and entries with no stored row keep their DataRec.
                        foreach (var rs in a.SystemAtts)
                        {
                            foreach (var rq in q)
                            {
                                if (rq.id == rs.id)
                                {
                                    rs.DataRec = rq.DataRec;
                                    break;
                                }
                            }
                        }
                    }

                }

                resultsB.Add(a);
            }
            return resultsB;
        }
        #endregion


        #region create or update

        /// <summary>
        /// Writes one attribute at the given Seq, inserting or updating it, and then writes its
        /// system attributes beneath it.
        /// </summary>
        private static async Task CreateOrUpdateAsync (SQLiteAsyncConnection db, Telbevex.Base.Objects.DataAtt new_Dat, int parent_id, DataAtt.Category e, int seq)
        {
            if (new_Dat == null) { return; }
            try
            {
                var d = S2B.S2B_Dat.GoReverse(new_Dat);

                // A parent id or category of zero or below leaves the value that GoReverse
                // produced.
                if (parent_id > 0) { d.idO = parent_id; }
                if (e > 0) { d.E = (int)e; }
                d.Seq = seq;

                // An existing row with the same owner, category and attribute id decides between
                // update and insert.
                var x = await db.Table<SQLiteModels.Dat>().Where(v => v.idO == d.idO && v.E == d.E && v.idA == d.idA).FirstOrDefaultAsync();
                if (x == null)
                {
                    await db.InsertAsync(d);
                }
                else
                {
                    await db.UpdateAsync(d);
                }

                // System attributes are numbered from 1 under each parent in list order and stored
                // with the parent attribute's id as their owner.
                int sa_seq = 1;
                if (e != DataAtt.Category.SystemAttribute)
                {
                    foreach (var sa in new_Dat.SystemAtts)
                    {
                        await CreateOrUpdateAsync(db, sa, new_Dat.id, DataAtt.Category.SystemAttribute, sa_seq);
                        sa_seq++;
                    }
                }

            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Makes the stored list match new_Dats. Example: rows 5, 7 and 9 are stored and the list
        /// holds 7 then 3; 7 is updated with Seq 1, 3 is inserted with Seq 2, and 5 and 9 are
        /// deleted.
        /// </summary>
        internal static async Task CreateOrUpdateOrDeleteAsync(SQLiteAsyncConnection db, List<DataAtt> new_Dats, int parent_id, DataAtt.Category e)
        {
            // A null list returns without changing anything, while an empty list ends with every
            // current row for this owner and category deleted.
            if (new_Dats == null) { return; }

            //establish what is currently in the database
            var current_Atts = await db.Table<SQLiteModels.Dat>().Where(v => v.idO == parent_id && v.E == (int)e).OrderBy(v => v.Seq).ToListAsync();

            //process the update and creates from the passed list
            List<int> processed = new List<int>();
            int seq = 1;
            foreach (var na in new_Dats)
            {
                processed.Add(na.id);
                await CreateOrUpdateAsync(db, na, parent_id, e, seq);
                seq++;
            }

            //now delete what was not passed
            foreach (var item in current_Atts)
            {
                // The DataAtt id is compared with each row's idA, since that column holds the
                // attribute id.
                if (!processed.Contains(item.idA))
                {
                    await db.DeleteAsync(item);
                }
            }

            return;
        }

        #endregion
    }
}
