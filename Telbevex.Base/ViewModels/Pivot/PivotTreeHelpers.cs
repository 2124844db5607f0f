/*
 * Builds text filter fragments for a pivot tree from its levels and from the nodes the user has
 * reached. BuildWhereClauseForLevel_v4 produces the clause for one level, optionally narrowed to
 * the values of given parent nodes. The three GetWhereFromLevelsOfParents methods call it once per
 * level while walking up a node's ParentNode chain, joining the pieces with the " |l| " marker,
 * root level first. GetParentHierarchy walks the same chain to list a node's ancestors in order.
 */
using Telbevex.Base.Objects;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Telbevex.Base.Extensions;
using PivotTreeLevel = Telbevex.Base.Objects.PivotTree.PivotTreeLevel;
using PivotTreeLevelScope = Telbevex.Base.Objects.PivotTree.PivotTreeLevelScope;

namespace Telbevex.Base.ViewModels.Pivot
{
    public static class PivotTreeHelpers
    {
        /// <summary>
        /// level_oneBased must be between 1 and the level count. Zero, a missing or empty Levels
        /// list, a number above the count, or a null level entry all give an empty string.
        /// </summary>
        public static string BuildWhereClauseForLevel_v4(PivotCore_VM core, int level_oneBased, List<PivotNode_VM> parent_nodes = null)
        {
            if ((core.pt.Levels == null) || (level_oneBased == 0) || (core.pt.Levels.Count == 0) || (level_oneBased > core.pt.Levels.Count))
            {
                return "";
            }

            PivotTreeLevel level = core.pt.Levels[level_oneBased - 1];
            if (level == null)
            {
                return "";
            }

            string where = "";

            //1. built this current level base value
            if (!level.HasScopes())
            {
                where = $" Attrib_a = {(int)level.B}";
                // Without scopes, the clause tests only the level's category, plus the hierarchy
                // depths text when the level has any.
                if (level.HasHierarchyDepths() && (!string.IsNullOrEmpty(level.HierarchyDepths)))
                {
                    where += $" and Attrib_id2 = '{Helpers.ReturnSQLString(level.HierarchyDepths, true)}'";
                }
            } else
            {
                // With scopes, each scope becomes its own clause on the same category. One param
                // gives "Attrib_id =n", several give "Attrib_id in (a,b)", and a positive
                // ScopeLayerId adds a Layer_id test. The clauses are joined with the " |s| "
                // marker inside one pair of parentheses.
                List<string> scopeWheres = new List<string>();
                foreach (PivotTreeLevelScope scope in level.Scopes)
                {
                    string scopeWhere = $" Attrib_a = {(int)level.B} ";
                    if (scope.Params.Count == 1)
                    {
                        scopeWhere += " and Attrib_id =" + scope.Params[0].ToString();
                    } else
                    {
                        scopeWhere += " and Attrib_id in (" + string.Join(",", scope.Params) + ")";
                    }

                    if (level.HasHierarchyDepths() && (!string.IsNullOrEmpty(level.HierarchyDepths)))
                    {
                        scopeWhere += $" and Attrib_id2 = '{Helpers.ReturnSQLString(level.HierarchyDepths, true)}'";
                    }

                    if (scope.ScopeLayerId > 0)
                    {
                        scopeWhere += $" and Layer_id = {scope.ScopeLayerId}";
                    }

                    scopeWheres.Add(scopeWhere);
                }

                where = " (" + string.Join(" |s| ", scopeWheres) + ") ";
            }

            // Without parent nodes the clause is returned unwrapped; every path below wraps it in
            // parentheses.
            if ((parent_nodes == null) || (parent_nodes.Count == 0))
            {
                return where;//base level just returns WHERE based on Level....
            }

            //add parents value compare ...

            List<string> sqlParentValues = new List<string>();
            foreach (PivotNode_VM parent_node in parent_nodes)
            {
                switch (level.B)
                {
                    case PivotTreeLevel.Category.AE_Ruleset:
                        // A ruleset parent adds an "and e1.Ruleset_id = id" test directly onto the
                        // level clause instead of adding a compared value. This happens once for
                        // each such parent, so the test lands inside the parentheses built below.
                        if (parent_node.Obj?.A == ObjTypes.ActivityRuleset)
                        {
                            where += $" and e1.Ruleset_id = {parent_node.Obj.id}";
                        } else
                        {
                            sqlParentValues.Add("'" + Helpers.ReturnSQLString(parent_node.RawAttribValue, true) + "'");
                        }
                        break;
                    case PivotTreeLevel.Category.AE_ActivityStatus:

                        // A status parent expands into every state that core.GroupedActivityStates
                        // groups with the node's state. The state comes from Obj.id when it is
                        // positive; otherwise it is parsed from Description, and a Description
                        // that is not a number adds nothing.
                        if ((parent_node.Obj != null) && (parent_node.Obj.id > 0))
                        {
                            foreach (int ee in Extensions.GetScopeForState(core.GroupedActivityStates, (ActivityInstance.State)parent_node.Obj.id).included_states)
                            {
                                sqlParentValues.Add($" '{ee}' ");
                            }
                        }
                        else
                        {
                            if (int.TryParse(parent_node.Description, out int act_state))
                            {
                                foreach (int ee in Extensions.GetScopeForState(core.GroupedActivityStates, (ActivityInstance.State)act_state).included_states)
                                {
                                    sqlParentValues.Add($" '{ee}' ");
                                }
                            }
                        }
                        break;
                    default:
                        sqlParentValues.Add("'" + Helpers.ReturnSQLString(parent_node.RawAttribValue, true) + "'");
                        break;
                }
            }
            // Example: parent values A and B give " (clause) AND Attrib_Value in ( 'A','B' )". A
            // single value uses "=" instead. No values, for instance when every parent was a
            // ruleset object, leave just the wrapped clause.
            if (sqlParentValues.Count == 1)
            {
                string parentCompare = "AND Attrib_Value = " + sqlParentValues[0];
                return $" ({where}) {parentCompare} ";
            }
            else if(sqlParentValues.Count > 0) {
                return $" ({where}) AND Attrib_Value in ( {string.Join(",", sqlParentValues)} )";
            }
            else
            {
                return " (" + where + ") ";
            }
        }

        /// <summary>
        /// Example: for a node on level 3 whose parents are on levels 2 and 1, the result is the
        /// level 1 clause, " |l| ", the level 2 clause, " |l| ", then the level 3 clause. Each
        /// level is narrowed to the value of the node on that level. The recursion stops at level 1
        /// or at a node with no ParentNode.
        /// </summary>
        public static string GetWhereFromLevelsOfParents_ForActivities(PivotCore_VM core, PivotNode_VM parent)
        {
            string where = BuildWhereClauseForLevel_v4(core, parent.Level, new List<PivotNode_VM>() { parent });

            if (parent.ParentNode != null && (parent.Level > 1))
            {
                where = GetWhereFromLevelsOfParents_ForActivities(core, (PivotNode_VM)parent.ParentNode) + " |l| " + where;
            }

            return where;
        }


        /// <summary>
        /// Walks the chain and builds the same output as GetWhereFromLevelsOfParents_ForActivities,
        /// step for step.
        /// </summary>
        public static string GetWhereFromLevelsOfParents_ForFolders(PivotCore_VM core, PivotNode_VM parent)
        {
            string where = BuildWhereClauseForLevel_v4(core, parent.Level, new List<PivotNode_VM>() { parent });

            if (parent.ParentNode != null && (parent.Level > 1))
            {
                where = GetWhereFromLevelsOfParents_ForFolders(core, (PivotNode_VM)parent.ParentNode) + " |l| " + where;
            }

            return where;
        }

        /// <summary>
        /// nodes must be non-empty, because nodes[0] supplies both the level and the parent. All
        /// the nodes narrow this level's clause, while each higher level uses only the single
        /// ancestor of nodes[0]. With recurseUpParents false, only this level's clause is returned.
        /// </summary>
        public static string GetWhereFromLevelsOfParents_ForPivotStateCounts(PivotCore_VM core, List<PivotNode_VM> nodes, bool recurseUpParents)
        {
            string where = BuildWhereClauseForLevel_v4(core, nodes[0].Level, nodes);

            if (recurseUpParents && (nodes[0].ParentNode != null))
            {
                if (nodes[0].Level == 1) // == 1 means this entire return function is only called once for SQL where.... because level 1 has no parent ..
                {
                    return where;
                }

                List<PivotNode_VM> parent_nodes = new List<PivotNode_VM>() { (PivotNode_VM)nodes[0].ParentNode };
                where = GetWhereFromLevelsOfParents_ForPivotStateCounts(core, parent_nodes, recurseUpParents) + " |l| " + where;
            }

            return where;

        }

        /// <summary>
        /// Returns the chain from the root down to pn, e.g. [root, child, pn] for a node two levels
        /// down, or pn alone when it has no parent. Each ParentNode is cast to PivotNode_VM, so a
        /// parent of another type throws InvalidCastException.
        /// </summary>
        public static async Task<List<PivotNode_VM>> GetParentHierarchy(PivotNode_VM pn)
        {
            if (pn.ParentNode == null)
            {
                return new List<PivotNode_VM>() { pn };
            }

            var tmpList = await GetParentHierarchy((PivotNode_VM)pn.ParentNode);
            tmpList.Add(pn);

            return tmpList;
        }
    }
}
