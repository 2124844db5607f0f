/*
 * Reads, writes and deletes rows of the SQLite Rel table, converting between the stored row and
 * the Rel object through S2B_Rel. Rows are found either by their id, or by a relation type stored
 * in rtA together with a parent id idP or a child id idC. CreateOrUpdateAsync also sets a
 * hasChildren flag, passed in separately, on the stored row.
 */
using Telbevex.Base.Rel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using Rel_SqlLite = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Rel;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class RelFunctions
    {
        //------------------------------------------------------
        //GetRelAsync
        //-------------------------------------------------------
        public static async Task<Rel> GetRelAsync(SQLiteAsyncConnection db, int id)
        {
            // Ids of zero or below return null without a query.
            if (id <= 0) { return null; }
            Rel_SqlLite search = await db.Table<Rel_SqlLite>().Where(v => v.id == id).FirstOrDefaultAsync();
            if (search != null)
            {
                return S2B_Rel.Go(search);
            }
            return null;
        }


        //-------------------------------------------------
        //GetAsync
        //-------------------------------------------------
        public static async Task<Rel> GetAsync(SQLiteAsyncConnection db, RelTypes relType, int idP)
        {
            // With several rows for the same type and parent, FirstOrDefault returns one of them
            // with no ordering applied; GetListAsync returns them all.
            Rel_SqlLite search = await db.Table<Rel_SqlLite>().Where(v => v.rtA == (int)relType && v.idP == idP).FirstOrDefaultAsync();
            if (search == null) { return null; }
            return S2B_Rel.Go(search);
        }

        //-------------------------------------------------
        //GetVia_idC
        //-------------------------------------------------
        public static async Task<Rel> GetVia_idC(SQLiteAsyncConnection db, RelTypes relType, int idC)
        {
            Rel_SqlLite search = await db.Table<Rel_SqlLite>().Where(v => v.rtA == (int)relType && v.idC == idC).FirstOrDefaultAsync();
            if (search == null) { return null; }
            return S2B_Rel.Go(search);
        }


        //-------------------------------------------------
        //GetListAsync
        //-------------------------------------------------
        public static async Task<List<Rel>> GetListAsync(SQLiteAsyncConnection db, RelTypes relType, int idP)
        {
            // With no matches the result is an empty list.
            List<Rel_SqlLite> l = await db.Table<Rel_SqlLite>().Where(v => v.rtA == (int)relType && v.idP == idP).ToListAsync();
            if (l == null) { return null; }
            List<Rel> rels = new List<Rel>();
            foreach (Rel_SqlLite r in l)
            {
                rels.Add(S2B_Rel.Go(r));
            }
            return rels;
        }


        //-------------------------------------------------
        //CreateOrUpdateAsync
        //-------------------------------------------------
        public static async Task CreateOrUpdateAsync(SQLiteAsyncConnection db, Rel base_rel, bool hasChildren)
        {
            if (base_rel == null) { return; }
            Rel_SqlLite db_rel = S2B_Rel.GoReverse(base_rel);
            db_rel.hasChildren = hasChildren;
            int updateResults = 0;
            // Update is tried only for a positive id; a zero count means no row was changed, so
            // the row is inserted instead. Example: id 0 skips the update and inserts; id 42 with
            // no stored row updates nothing and then inserts.
            if (base_rel.id > 0)
            {
                updateResults = await db.UpdateAsync(db_rel);
            }
            if (updateResults == 0)
            {
                updateResults = await db.InsertAsync(db_rel);
            }
        }


        //-------------------------------------------------
        //DeleteAsync
        //-------------------------------------------------
        public static async Task DeleteAsync(SQLiteAsyncConnection db, int id)
        {
            // Loads the matching rows and deletes each one; an id with no row does nothing.
            List<Rel_SqlLite> rels = await db.Table<Rel_SqlLite>().Where(v => v.id == id).ToListAsync();
            foreach (Rel_SqlLite r in rels)
            {
                await db.DeleteAsync(r);
            }
        }


        //-------------------------------------------------
        //DeleteAsync
        //-------------------------------------------------
        public static async Task DeleteAsync(SQLiteAsyncConnection db, RelTypes relType, int idP)
        {
            // Removes every row of this type under the parent idP, one delete per row.
            List<Rel_SqlLite> rels = await db.Table<Rel_SqlLite>().Where(v => v.rtA == (int)relType && v.idP == idP).ToListAsync();
            foreach (Rel_SqlLite r in rels)
            {
                await db.DeleteAsync(r);
            }
        }
    }
}
