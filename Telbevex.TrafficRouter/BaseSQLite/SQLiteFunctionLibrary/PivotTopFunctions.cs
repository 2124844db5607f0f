/*
 * Caches one pivot tree per role as flat PivotTopNode rows and rebuilds it from them. ReplaceAsync
 * clears the role's rows, then writes the root with seq_id 0 and each direct child with seq_id 1,
 * 2, 3 and so on. GetAsync reads the rows for a pt_id and role back in seq_id order, turning the
 * first row into the root and the rest into its level-1 children. Only one level below the root is
 * stored, so the two methods round-trip just that shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.BaseSQLite.BaseMobileUser;
using static Telbevex.Base.TelbevexConstants;
using Telbevex.Base;
using Telbevex.Base.ViewModels.Pivot;
using Telbevex.Base.MobileUser;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class PivotTopFunctions
    {
        //-------------------------------------------------
        //GetAsync
        //-------------------------------------------------
        public static async Task<PivotNode_ForMobile> GetAsync(SQLiteAsyncConnection db, int pt_id, TelbevexRoles userRole,List<int> groupedStateIndexesForRole)
        {
            PivotNode_ForMobile bNode = null; //this will point to the node for priority states that we will build and then see if it is empty        
            // Ordering by seq_id is what makes the root row (seq_id 0 from ReplaceAsync) arrive
            // first; without it any row could become the root.
            List<PivotTopNode> db_fresh_Nodes = await db.Table<PivotTopNode>().Where(v => v.pt_id == pt_id && v.userRole == (int)userRole).OrderBy(z => z.seq_id).ToListAsync();
            if (db_fresh_Nodes != null && db_fresh_Nodes.Count > 0)
            {
                foreach (PivotTopNode db_node in db_fresh_Nodes)
                {
                    if (bNode == null)
                    {
                        bNode = S2B_PivotNode_ForMobile.Go(db_node);
                        bNode.RestrictToJustThisUser = true;
                    }
                    else
                    {
                        PivotNode_ForMobile realLevel1Telbevex = S2B_PivotNode_ForMobile.Go(db_node);
                        realLevel1Telbevex.Level = 1;
                        realLevel1Telbevex.RestrictToJustThisUser = true;
                        // placeholder child so a node that had children can be expanded
                        if (db_node.hadChildren)
                        {
                            realLevel1Telbevex.Children.Add(new PivotNode_ForMobile()
                            {
                                Description = "Loading...",
                            });
                        }
                        bNode.Children.Add(realLevel1Telbevex);
                    }
                }

            }
            // Null when no rows match the pt_id and role.
            return bNode;
        }

        //-------------------------------------------------
        //ReplaceAsync
        //-------------------------------------------------
        public static async Task ReplaceAsync(SQLiteAsyncConnection db, int pt_id, TelbevexRoles userRole, List<int> groupedStateIndexesForRole, PivotNode_ForMobile fresh_Node_MyActivities)
        {
            string StateClassificationTypesParams = string.Join(",", groupedStateIndexesForRole);
            // Removes every row for the role, whatever its pt_id, so at most one cached tree per
            // role survives the inserts below. This runs before the null check, so passing null
            // just clears the role.
            await db.Table<PivotTopNode>().Where(v => v.userRole == (int)userRole).DeleteAsync();
            if (fresh_Node_MyActivities == null) { return; }
            PivotTopNode db_pivotTopNode = S2B_PivotNode_ForMobile.GoReverse(fresh_Node_MyActivities);
            db_pivotTopNode.pt_id = pt_id;
            db_pivotTopNode.userRole = (int)userRole;
            db_pivotTopNode.seq_id = 0;
            await db.InsertAsync(db_pivotTopNode);

            int seq = 1;
            // Only direct children are written; their own Children are not walked. Example: a root
            // with two children yields rows with seq_id 0, 1 and 2.
            foreach (PivotNode_ForMobile base_PivotNode in fresh_Node_MyActivities.Children)
            {
                db_pivotTopNode = S2B_PivotNode_ForMobile.GoReverse(base_PivotNode);
                db_pivotTopNode.pt_id = pt_id;
                db_pivotTopNode.userRole = (int)userRole;
                db_pivotTopNode.seq_id = seq;
                await db.InsertAsync(db_pivotTopNode);
                seq++;
            }

        }
    }
}
