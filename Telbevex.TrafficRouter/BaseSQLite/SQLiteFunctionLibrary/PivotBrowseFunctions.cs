/*
 * Caches levels of a pivot-browse tree in SQLite and rebuilds them as PivotNode_ForMobile trees. A
 * level is keyed by pivot id, user restriction, role, parent values compared in lower case, and
 * the comma-joined list of state indexes. UpdateAsync replaces every row for a key with the new
 * children in order and saves each child's Obj, and GetAsync reads them back in seq order. When a
 * level is read back, rows with no object, or of folder type, become virtual folders, while the
 * others load their Obj and, for activity instances, any stored change set. Nodes that had
 * children get one "Loading..." placeholder child.
 */
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.Base.ViewModels;
using Telbevex.Base.ViewModels.Pivot;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using System;
using System.Collections.Generic;
using SQLiteModels = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using static Telbevex.Base.TelbevexConstants;
using M = Telbevex.Base.MobileUser.PivotNode_ForMobile;
using S = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.PivotNode_ForSqlite;
using SQLite;
using System.Threading.Tasks;
using System.Data;
using System.ComponentModel;
using Module1 = Telbevex.TrafficRouter.BaseSQLite.Module1;
using System.Linq;
using static Telbevex.TrafficRouter.BaseSQLite.Module1;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class PivotBrowseFunctions
    {
        #region async get/update
        public static async Task<M> GetAsync(SQLiteAsyncConnection db, int pt_id, bool limit_to_user, TelbevexRoles userRole, string parentValues, List<int> groupedStateIndexesForRole)
        {
            // The state list becomes a string such as "2,5,7" and is compared for exact equality,
            // so UpdateAsync and GetAsync need the same list in the same order; an empty list
            // joins to "".
            string states = String.Join<int>(",", groupedStateIndexesForRole);
            

            List<SQLiteModels.PivotNode_ForSqlite> resultsM = await db.Table<SQLiteModels.PivotNode_ForSqlite>()
                .Where(v => v.pt_id == pt_id &&
                            v.limit_to_user == limit_to_user &&
                            v.parentValues.ToLower() == parentValues.ToLower() &&
                            v.userRole == (int)userRole &&
                            v.groupedStateIndexesForRole == states)
                .OrderBy(v => v.seq_id)
                .ToListAsync();

            M results = new M();
            results.RestrictToJustThisUser = limit_to_user;

            foreach (var sResult in resultsM)
            {
                // A row with obj_id 0, or of folder type, becomes a folder node built from its
                // description alone, with no object lookup.
                if (sResult.obj_id == 0 || sResult.a == (int)ObjTypes.Folder)
                {
                    //it's a virtual folder ... 
                    M vfNode = new M { Description = sResult.d };
                    vfNode.RawAttribValue = sResult.rawValue;
                    vfNode.RestrictToJustThisUser = limit_to_user;
                    vfNode.Obj = new Folder() { D = sResult.d };
                    results.Children.Add(vfNode);

                    // A single "Loading..." child marks a node as expandable without loading its
                    // children yet.
                    if (sResult.hadChildren)
                    {
                        vfNode.Children.Add(new M()
                        {
                            Description = "Loading..."
                        });
                    }
                }
                else if (sResult.obj_id > 0)
                {
                    // A row whose object is missing is skipped, and rows with a negative obj_id
                    // match neither branch.
                    SQLiteModels.Obj x = await db.Table<SQLiteModels.Obj>().Where(v => v.id == sResult.obj_id).FirstOrDefaultAsync();
                    if (x != null)
                    {
                        M node = new M();
                        node.RawAttribValue = sResult.rawValue;
                        node.RestrictToJustThisUser = limit_to_user;
                        await node.InitFromObj(null, S2B.S2B_Obj.Go(x));
                        // Runs after InitFromObj because it reads node.Obj.
                        await InitActivityNodeWithChangeset(db, node);
                        results.Children.Add(node);

                        if (sResult.hadChildren)
                        {
                            node.Children.Add(new M()
                            {
                                Description = "Loading..."
                            });
                        }
                    }
                }
            }
            return results;
        }

        private static async Task InitActivityNodeWithChangeset(SQLiteAsyncConnection db, M node)
        {
            // Only activity-instance nodes are handled; any other node is returned unchanged.
            if (node == null || node.Obj == null || node.Obj.A != ObjTypes.ActivityInstance) { return; }

            ActivityInstance ai = (ActivityInstance)node.Obj;

            var x = await ChangeSetFunctions.GetExistingChangeSetForActivity(db, ai.id);
            if (x != null)
            {
                node.ChangeSet = x;
                // The stored change set's NewState overrides the activity's state, so the tree
                // shows the locally changed state.
                if ((int)ai.C != x.NewState)
                {
                    ai.C = (Telbevex.Base.Objects.ActivityInstance.State)x.NewState;
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaces the cached level for the key with new_results' children, numbering seq from 1
        /// to match the order GetAsync sorts by.
        /// </summary>
        public static async Task UpdateAsync(SQLiteAsyncConnection db, int pt_id,  bool limit_to_user, TelbevexRoles userRole, string parentValues, List<int> groupedStateIndexesForRole, M existing_results, M new_results)
        {
            string states = String.Join<int>(",", groupedStateIndexesForRole);
            // All existing rows for the key are deleted first, so a null or empty result leaves
            // the level empty in the cache.
            await db.Table<SQLiteModels.PivotNode_ForSqlite>()
                .Where(v => v.pt_id == pt_id && 
                            v.limit_to_user == limit_to_user &&
                            v.parentValues.ToLower() == parentValues.ToLower() &&
                            v.userRole == (int)userRole &&
                            v.groupedStateIndexesForRole == states)
                .DeleteAsync();

            if (new_results == null || new_results.Children == null || new_results.Children.Count == 0) { return; }

            if (new_results != null)
            {
                int seq = 1;
                foreach (M item in new_results.Children)
                {
                    S sd = S2B.S2B_PivotNode_ForSqlite.GoReverse(item);
                    sd.limit_to_user = limit_to_user;
                    sd.userRole = (int)userRole;
                    sd.groupedStateIndexesForRole = String.Join<int>(",", groupedStateIndexesForRole);
                    sd.seq_id = seq;
                    // The value is stored in lower case so that GetAsync's lower-cased comparison
                    // finds it.
                    sd.parentValues = parentValues.ToLower();

                    await db.InsertAsync(sd);
                    // Also saves the node's object so GetAsync can load it by obj_id;
                    // ObjFunctions.CreateOrUpdateAsync returns without writing when Obj is null.
                    await ObjFunctions.CreateOrUpdateAsync(db, item.Obj);

                    seq++;
                }
            }

            return;
        }


    }
}
