using static Telbevex.Base.Extensions;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Telbevex.Base.ViewModels.Pivot {
    /// <summary>
    /// Turns the chosen pivot nodes into two clauses: a parent where-clause for the state counts
    /// and the clause that the results are grouped on.
    /// </summary>
    public class PivotSelection {
        public bool isLastLevel { get; }
        public List<PivotNode_VM> nodes { get; }
        public string group_results_on_attribute { get; } = "";

        // This will find the parentWhere that the SP would need, to display state counts for the chosen nodes.
        // Example: A 3 level pivot tree: 'Region, Site, Discipline'. Say a user selects all the Diciplines in the SW,
        // SE, NW and NE regions. This description gets the parentWhere needed for the SP to say '4' under 'Open'.
        public string previous_parents_where { get; }

        public SelectionType selectionType { get; }

        public PivotSelection(PivotCore_VM core, List<PivotNode_VM> nodes) {
            this.nodes = nodes;
            // Only the first node's level is checked, so all selected nodes are taken to share
            // that level.
            if (nodes == null || nodes.Count == 0 || nodes[0].Level == 0) { // Treats null as root.
                this.selectionType = SelectionType.NullOrRootNode;
                this.previous_parents_where = PivotTreeHelpers.BuildWhereClauseForLevel_v4(core, 1); // For root, the central node of the circle comes from level 1.
                // At the root, the parent where-clause and the grouping clause are the same level
                // 1 clause.
                this.group_results_on_attribute = this.previous_parents_where;
            } else {
                this.previous_parents_where = PivotTreeHelpers.GetWhereFromLevelsOfParents_ForPivotStateCounts(core, nodes, true);
                if (nodes.Count == 1) {
                    this.selectionType = SelectionType.SingleNode;
                    this.group_results_on_attribute = PivotTreeHelpers.BuildWhereClauseForLevel_v4(core, nodes[0].Level + 1); // Say we're doing a three level pivot tree of 'Region, Site, Discipline': If node chosen is 'NE for level 1', then shaded area should come from level 2, 'site'.
                } else {
                    this.selectionType = SelectionType.MultipleNodes;
                    // Several siblings are grouped on their own level instead of the next level
                    // down. This gives one shaded area per selected node.
                    this.group_results_on_attribute = PivotTreeHelpers.BuildWhereClauseForLevel_v4(core, nodes[0].Level); // Say we're doing a three level pivot tree of 'Region, Site, Discipline': If node chosen is 'x, y': Go back to previous parents, build query for their level (i.e. level of first item).
                }
            }
        }

        public enum SelectionType {
            NullOrRootNode = 1,
            SingleNode = 2,
            MultipleNodes = 3
        }

        /// <summary>
        /// Item1 is the parent where-clause and Item2 is the grouping clause.
        /// </summary>
        public Tuple<string, string> GetParentWhere_and_GroupBy() {
            return new Tuple<string, string>(this.previous_parents_where, this.group_results_on_attribute);
        }
    }
}
