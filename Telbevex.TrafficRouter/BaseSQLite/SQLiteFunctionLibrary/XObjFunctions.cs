/*
 * Reads and writes external objects, their high- and low-level connections and their relationship
 * trees in SQLite. Each Get method looks up a single row by id and converts it, returning null
 * when the row is absent. Each CreateOrUpdate converts a Base object to its row and tries an
 * update, inserting when no row changed. Relationship items are stored flat, one row per node,
 * with Depth, seq, a parent object id and a parent row pk. Reading starts from the depth-0 rows
 * and attaches children recursively by parent pk. Writing stores a node and then its children
 * depth-first, using the written row's pk as their parent.
 */
using XRel = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.XRel;
using Telbevex.Base.External;
using Telbevex.Base.Objects.Sim;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using System.Collections.Generic;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Base = Telbevex.Base;

public static class XObjFunctions
{
    internal static async System.Threading.Tasks.Task<Base.External.XObj> GetAsync(SQLite.SQLiteAsyncConnection db, int id)
    {
        var m = await db.Table<SQLiteModels.XObj>().Where(v => v.id == id).FirstOrDefaultAsync();
        if (m != null)
            return S2B_XObj.Go(m);
        return null;
    }
    internal static async System.Threading.Tasks.Task<XHighLevelConn> GetHighConnAsync(SQLite.SQLiteAsyncConnection db, int id)
    {
        // Matches on HighLevelConnection_id, not on the row's id.
        var m = await db.Table<SQLiteModels.XHighConn>().Where(v => v.HighLevelConnection_id == id).FirstOrDefaultAsync();
        if (m != null)
            return S2B_XHighConn.Go(m);
        return null;
    }
    internal static async System.Threading.Tasks.Task<XLowLevelConn> GetLowConnAsync(SQLite.SQLiteAsyncConnection db, int id)
    {
        var m = await db.Table<SQLiteModels.XLowConn>().Where(v => v.LowLevelConnection_id == id).FirstOrDefaultAsync();
        if (m != null)
            return S2B_XLowConn.Go(m);
        return null;
    }

    internal static async System.Threading.Tasks.Task<List<Relationships_Item>> GetRelationItemsForXObj(SQLite.SQLiteAsyncConnection db, XRel.RelTypes relType, int id)
    {
        // A non-positive id returns null without querying.
        if (id <= 0)
            return null;
        // This query is reused for the top level and for every child lookup in the recursion, so
        // each level stays limited to this object and relation type.
        var query = db.Table<SQLiteModels.XRelationshipsItem>().Where(v => v.parent_obj_id == id && v.RelType == (int)relType);

        // depth = 0 is the top level nodes
        var topLevelNodes = await query.Where(x => x.Depth == 0).OrderBy(x=> x.seq).ToListAsync();
        // When there are no depth-0 rows the result is null, even if deeper rows exist.
        if(topLevelNodes == null || topLevelNodes.Count == 0)
            return null; // there is no rel data in the database.

        // recursively load all child nodes for each top level node
        foreach (var node in topLevelNodes)
        {
            await GetRelationItemsForXObj_LoadNodeAndChildren(query, node);
        }

        // convert the sqlite objects into base objects and return the results.
        var resultsB = new List<Relationships_Item>();

        foreach (var M in topLevelNodes)
        {
            // Only top-level nodes are converted, and each carries the child lists attached above;
            // a node that converts to null is dropped.
            var B = S2B_XRelationshipsItem.ConvertS2B(M);
            if (B != null)
                resultsB.Add(B);
        }
        return resultsB;
    }

    internal static async System.Threading.Tasks.Task GetRelationItemsForXObj_LoadNodeAndChildren(SQLite.AsyncTableQuery<SQLiteModels.XRelationshipsItem> query, SQLiteModels.XRelationshipsItem parentNode)
    {
        // Only nodes flagged HasChildren are queried; for the others, Children stays as loaded
        // from the row.
        if (!parentNode.HasChildren)
            return;

        // The list is set before the query, so a flagged node with no child rows ends up with an
        // empty list, not null.
        parentNode.Children = new List<SQLiteModels.XRelationshipsItem>();

        var children = await query.Where(x => x.parent_item_pk_id == parentNode.pk).OrderBy(x=> x.seq).ToListAsync();

        if(children == null || children.Count == 0)
            return;

        foreach (var child in children)
        {
            parentNode.Children.Add(child);
            // The recursion goes as deep as the tree does.
            if(child.HasChildren)
                await GetRelationItemsForXObj_LoadNodeAndChildren(query, child);
        }
    }

    internal static async System.Threading.Tasks.Task CreateOrUpdateAsync(SQLite.SQLiteAsyncConnection db, Base.External.XObj new_xo)
    {
        if(new_xo == null)
            return;

        {
            var M = S2B_XObj.GoReverse(new_xo);
            // Updates first and inserts when no row matched.
            var i = await db.UpdateAsync(M);
            if (i == 0)
            {
                await db.InsertAsync(M);
            }
        }
    }
    internal static async System.Threading.Tasks.Task CreateOrUpdateAsync(SQLite.SQLiteAsyncConnection db, XLowLevelConn new_xo)
    {
        if (new_xo == null)
            return;

        {
            var M = S2B_XLowConn.GoReverse(new_xo);
            var i = await db.UpdateAsync(M);
            if (i == 0)
            {
                await db.InsertAsync(M);
            }
        }
    }
    internal static async System.Threading.Tasks.Task CreateOrUpdateAsync(SQLite.SQLiteAsyncConnection db, XHighLevelConn new_xo)
    {
        if (new_xo == null)
            return;

        {
            var M = S2B_XHighConn.GoReverse(new_xo);
            var i = await db.UpdateAsync(M);
            if (i == 0)
            {
                await db.InsertAsync(M);
            }
        }
    }

    internal static async System.Threading.Tasks.Task CreateOrUpdate_RelationItemsAsync(SQLite.SQLiteAsyncConnection db, Relationships_Item new_xo, XRel.RelTypes relType, int parent_obj_id, int parent_item_pk_id, int seq)
    {
        if (new_xo == null)
            return;

        // The row records its parent pk and seq, which is how the tree is rebuilt on read.
        SQLiteModels.XRelationshipsItem M = S2B_XRelationshipsItem.ConvertB2S(new_xo, relType, parent_obj_id, parent_item_pk_id, seq);
        // After this upsert, M.pk must hold the row's key, because the children below use it as
        // their parent pk.
        var i = await db.UpdateAsync(M);
        if (i == 0)
        {
            await db.InsertAsync(M);
        }

        if (new_xo.ChildNodes != null && new_xo.ChildNodes.Count > 0)
        {
            // Child seq starts at 0 while the caller supplies the node's own seq, so three
            // children are stored as 0, 1 and 2.
            int childSeq = 0;
            foreach (var ch in new_xo.ChildNodes)
                await CreateOrUpdate_RelationItemsAsync(db, ch, relType, parent_obj_id, M.pk, childSeq++);
        }
    }
}
