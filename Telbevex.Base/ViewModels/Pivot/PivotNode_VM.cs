/*
 * Abstract pivot tree node that loads its children on demand through a temp-table-backed query.
 * `LoadChildren` calls `FetchChildrenAsync`. That method asks for activity rows on a final-level
 * node and folder rows on any other node. Each fetch writes its settings into the shared
 * `core.Filter`, gets a temp table from the abstract `BuildTable` (or reuses one it kept), reads
 * rows through the abstract fetch methods, then drops or keeps the table. The rows become child
 * nodes through `InitFromObj`. The class also turns node paths into delimited strings and back,
 * and folds per-state item counts into grouped activity states.
 */
using Telbevex.Base.DataResults;
using static Telbevex.Base.Extensions;
using Telbevex.Base.External;
using static Telbevex.Base.Helpers;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.PivotTree;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Telbevex.Base.ViewModels.Pivot {
    public abstract class PivotNode_VM : GenericNode_VM, IPivotLoading {

        // Instance variables.
        const bool IsDebugging = false;
        private String _Description;
        private String _SubDescription;
        private Obj _Obj;

        // Constants.
        public const String NodeDelim = "!|!|!";
        public const String ValsDelim = ",.,.,";

        // Methods that need implementing.
        public abstract Task<String> BuildTable(PivotCore_VM core);
        /// <summary>
        /// Receives the reference that `BuildTable` returned; the fetch methods call it once they
        /// have their rows, unless `KeepTempTable` is set.
        /// </summary>
        public abstract Task DropTempTable(PivotCore_VM core, String tempTableRef);
        public abstract Task<List<spPivot_Activities2_Row>> FetchChildren_Activities(PivotCore_VM core, String tempTableRef, int maxResults);
        public abstract Task<List<spPivot_Folders2_Row>> FetchChildren_Folders(PivotCore_VM core, String tempTableRef, int level, int isFinalLevel, int sortOnPivotTree);
        public abstract Task<List<ActivityStateForAppScope>> FetchStateCountsForNodeAndChildren(PivotCore_VM core, String tempTable, List<int> visibleActivityStates, List<ActivityStateForAppScope> groupedActivityStates);
        public abstract Task RestrictTableToJustUserAssigned(PivotCore_VM core, String tempTableRef, int user_id);

        // Casing for serialisation.
        public List<PivotNode_VM> ChildrenForJson {
            // Returns only the non-null children that are `PivotNode_VM`, or null when `Children`
            // is null; assigning throws, so the property only works for output.
            get {
                if (this.Children == null) return null;
                List<PivotNode_VM> ret = new List<PivotNode_VM>();
                foreach (var item in this.Children) {
                    if (item != null && item is PivotNode_VM) {
                        ret.Add((PivotNode_VM)item);
                    }
                }
                return ret;
            }
            set {
                throw new InvalidOperationException();
            }
        }
        public String Description {
            get { return _Description; }
            set {
                _Description = value;
                this.RaisePropertyChanged("Description");
            }
        }
        public String SubDescription {
            get { return _SubDescription; }
            set {
                _SubDescription = value;
                this.RaisePropertyChanged("SubDescription");
            }
        }

        // Other refs.
        [JsonIgnore]
        public PivotCore_VM Core { get; set; }
        public int Level { get; set; }
        public Boolean isFinalLevel { get; set; }
        public String RawAttribValue { get; set; }
        public Boolean RestrictToJustThisUser { get; set; }
        public List<ActivityStateForAppScope> StateSummary { get; set; }

        // Temp table stuff.
        [JsonIgnore]
        public Boolean KeepTempTable { get; set; }
        [JsonIgnore]
        public String KeptTempTable { get; set; }

        /// <summary>
        /// Without an object the node keeps `Description` as "(null)" and returns early. A folder
        /// row supplies the level data, and its `D` serves as both the display text and the raw
        /// attribute value used for matching.
        /// </summary>
        public virtual async Task InitFromObj(PivotCore_VM core, Obj o) {
            this.Core = core;
            this.Obj = o;
            this.Description = "(null)";
            this.SubDescription = "";
            if (o == null) return;
            this.Description = o.D;
            if (o is spPivot_Folders2_Row) {
                spPivot_Folders2_Row r = (spPivot_Folders2_Row)o;
                this.isFinalLevel = r.isFinalLevel;
                this.Level = r.Level;
                this.RawAttribValue = r.D;
            } else if (o is spPivot_Activities2_Row) {
                // On a fresh node `StateCount` is empty, so this records one item at index 0,
                // which `GetGroupedStateCounts` reads as state 1.
                this.StateCount.Add(1);
            }
        }
        public Obj Obj {
            get { return _Obj; }
            set { _Obj = value; }
        }
        /// <summary>
        /// Returns at once when `HasChildren` is false. It disables the core while it loads and
        /// afterwards restores the previous value rather than forcing it back to enabled.
        /// </summary>
        public override async Task LoadChildren(GenericCore_VM core, Object dispatcher) {
            if (!this.HasChildren) return;
            var wasEnabled = core.IsEnabled;
            core.IsEnabled = false;
            List<Obj> child_rows = await this.FetchChildrenAsync((PivotCore_VM)core);
            // Clears the existing children, including any placeholder, before the fetched rows are
            // added, so a reload never appends duplicates.
            await this.ResetChildren(core, dispatcher, false); // Calls 'GenericNode_VM.ResetChildren(...)'.
            if (child_rows != null) {
                foreach (Obj child_row in child_rows) {
                    var child = (PivotNode_VM)this.NewChildNode(core);
                    // This tests the parent's `isFinalLevel`: below a non-final node each child
                    // gets one empty placeholder child, so it shows as expandable before its real
                    // children are fetched.
                    if (!this.isFinalLevel) {
                        child.HasChildren = true;
                        await child.AddChild(dispatcher, this.NewChildNode(core));
                    }
                    await child.InitFromObj((PivotCore_VM)core, child_row);
                    await this.AddChild(dispatcher, child);
                }
            }
            if (core.LoadAllChildren) {
                // With `LoadAllChildren` set, every expandable child loads in turn, which fetches
                // the whole subtree depth first.
                foreach (PivotNode_VM child in this.Children) {
                    if (child.HasChildren) {
                        await child.LoadChildren(core, dispatcher);
                    }
                }
            }
            this.ChildrenLoaded = true;
            core.IsEnabled = wasEnabled;
        }
        /// <summary>
        /// A final-level node gets activity rows and any other node gets folder rows, returned
        /// together as plain `Obj` items.
        /// </summary>
        public async Task<List<Obj>> FetchChildrenAsync(PivotCore_VM core) {
            List<Obj> objResults = new List<Obj>();
            if (this.isFinalLevel) {
                objResults.AddRange(await this.FetchChildren_ActivitiesAsync(core));
            } else {
                objResults.AddRange(await this.FetchChildren_FoldersAsync(core));
            }
            return objResults;
        }
        public async Task<List<spPivot_Activities2_Row>> FetchChildren_ActivitiesAsync(PivotCore_VM core) {
            // The activity query is limited by the where clauses of all ancestor levels and is not
            // grouped on any attribute.
            core.Filter.parentWhere = PivotTreeHelpers.GetWhereFromLevelsOfParents_ForActivities(core, this);
            core.Filter.group_results_on_attribute = "";
            core.Filter.includeAttValue = 0;
            core.Filter.includeRulesetInfo = 1;

            var tempTableRef = "";
            // Reuses a table kept by an earlier fetch; only a non-empty reference counts.
            if ((this.KeptTempTable != null) && (this.KeptTempTable.Length > 0)) {
                tempTableRef = this.KeptTempTable;
            } else {
                tempTableRef = await this.BuildTable(core);
            }
            // `core.maxNodeResults` caps how many activity rows come back.
            var results = await FetchChildren_Activities(core, tempTableRef, core.maxNodeResults);
            // The kept reference is what the next fetch on this node reuses; otherwise the table
            // is dropped straight after the read.
            if (this.KeepTempTable) {
                this.KeptTempTable = tempTableRef;
            } else {
                await this.DropTempTable(core, tempTableRef);
            }
            return results;
        }
        public async Task<List<spPivot_Folders2_Row>> FetchChildren_FoldersAsync(PivotCore_VM core) {

            int nextLevel;
            // With three levels, a node at Level 2 asks for level 3, and 3 >= 3 marks that request
            // as the final level.
            nextLevel = this.Level + 1;
            int isFinalLevel = 0;
            if (nextLevel >= core.pt.Levels.Count) {
                isFinalLevel = 1;
            }

            // parentWhere
            string parentWhere;
            // Builds the grouping for the level being fetched. A Level 0 node has no parents, so
            // the same clause also serves as its `parentWhere`.
            string group_results_on_attribute = PivotTreeHelpers.BuildWhereClauseForLevel_v4(core, nextLevel, null);
            if (this.Level == 0) {
                parentWhere = group_results_on_attribute;
            } else { 
                parentWhere = PivotTreeHelpers.GetWhereFromLevelsOfParents_ForFolders(core, this);
            }

            int includeRulesetInfo = 0;
            int sortOnPivotTree = 0;
            // With no levels defined, this returns null before any table is built.
            if (core.pt.Levels.Count == 0) return null;
            // The sort and ruleset flags come from this node's own level, indexed by `Level`, not
            // from `nextLevel`, and they are set only when that level has `HierarchyDepths`.
            var level = core.pt.Levels[this.Level];
            if (level != null) {
                if (level.HierarchyDepths != null) {
                    if ((level.B == PivotTreeLevel.Category.AE_Ruleset) && (level.HierarchyDepths == "-3")) {
                        includeRulesetInfo = 1;
                        sortOnPivotTree = 1; // This goes 'onto SP', and tells the SP to order the results per our PT. Not actually needed for rulesets.
                    } else if (level.B == PivotTreeLevel.Category.AE_Ruleset) {
                        sortOnPivotTree = 1; // Same, not actually needed for rulesets.
                    } else if (level.B == PivotTreeLevel.Category.AE_Date) {
                        sortOnPivotTree = 1; // This sorts by number of remaining days.
                    }
                }
            }

            // These values go into the shared filter and must be set before `BuildTable`, which
            // runs off the core.
            core.Filter.parentWhere = parentWhere;
            core.Filter.group_results_on_attribute = group_results_on_attribute;
            core.Filter.includeAttValue = 1;
            core.Filter.includeRulesetInfo = includeRulesetInfo;

            var tempTableRef = "";
            if ((this.KeptTempTable != null) && (this.KeptTempTable.Length > 0)) {
                tempTableRef = this.KeptTempTable;
            } else {
                tempTableRef = await this.BuildTable(core);
            }
            List<spPivot_Folders2_Row> results = await this.FetchChildren_Folders(core, tempTableRef, nextLevel, isFinalLevel, sortOnPivotTree);
            if (this.KeepTempTable) {
                this.KeptTempTable = tempTableRef;
            } else {
                await this.DropTempTable(core, tempTableRef);
            }
            return results;
        }
        public string Serialise(bool includeParent) {
            // `isFinalLevel` is written as "True" or "False", which is the form `Boolean.Parse`
            // reads back in `Deserialise`.
            String ret = String.Format("{0}" + ValsDelim + "{1}" + ValsDelim + "{2}", Level.ToString(), isFinalLevel, RawAttribValue);
            // Prefixes the ancestors' strings, so the top ancestor comes first. A Level 2 node
            // "Site A" under a parentless Level 1 node "NE" gives
            // "1,.,.,False,.,.,NE!|!|!2,.,.,True,.,.,Site A".
            if (includeParent && ParentNode != null) {
                ret = ((PivotNode_VM)ParentNode).Serialise(true) + NodeDelim + ret;
            }
            return ret;
        }
        /// <summary>
        /// Needs at least three parts; a bad level or flag makes `Int32.Parse` or `Boolean.Parse`
        /// throw. No display text is stored, so the raw value becomes the description. `ParentNode`
        /// and `Core` are left for the caller to set.
        /// </summary>
        public static PivotNode_VM Deserialise(PivotCore_VM core, PivotNode_VM parent, String s) {
            var node = (PivotNode_VM)parent.NewChildNode(core);
            String[] vals = s.Split(new String[] { ValsDelim }, StringSplitOptions.None);
            node.Level = Int32.Parse(vals[0]);
            node.isFinalLevel = Boolean.Parse(vals[1]);
            node.RawAttribValue = vals[2];
            node.Description = vals[2];
            node.HasChildren = !node.isFinalLevel;
            return node;
        }
        public static List<PivotNode_VM> Deserialise(PivotCore_VM core, PivotNode_VM parent, String parent_string, String sibling_string) {
            PivotNode_VM node1 = null;
            PivotNode_VM node2 = null;
            // `parent_string` is an ancestor path with the top ancestor first. It is walked from
            // its last entry, so `node1` is the nearest ancestor and each earlier entry becomes
            // the `ParentNode` of the one before it.
            var proj_nodes = parent_string.Split(new String[] { NodeDelim }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < proj_nodes.Length; i++) {
                if (node1 == null) {
                    node1 = PivotNode_VM.Deserialise(core, parent, proj_nodes[proj_nodes.Length - 1 - i]);
                    node2 = node1;
                } else {
                    node2.ParentNode = PivotNode_VM.Deserialise(core, parent, proj_nodes[proj_nodes.Length - 1 - i]);
                    node2 = (PivotNode_VM)node2.ParentNode;
                }
                node2.Core = core;
            }
            // Every sibling is attached to the nearest rebuilt ancestor; if `parent_string` is
            // empty, `node1` stays null and so does each sibling's parent.
            var nodes2 = sibling_string.Split(new String[] { NodeDelim }, StringSplitOptions.RemoveEmptyEntries);
            List<PivotNode_VM> ret = new List<PivotNode_VM>();
            foreach (var item in nodes2) {
                var n = PivotNode_VM.Deserialise(core, parent, item);
                n.ParentNode = node1;
                n.Core = core;
                ret.Add(n);
            }
            return ret;
        }
        /// <summary>
        /// Index i holds the item count for state i + 1.
        /// </summary>
        public List<int> StateCount { get; set; } = new List<int>();
        /// <summary>
        /// Each positive count at index i (state i + 1) is added to an already emitted group that
        /// contains that state. Failing that, a new entry is built from the first group in
        /// `groupedActivityStates` that contains it. States in no group are dropped. Example:
        /// counts [2, 0, 3], with a group holding states 1 and 3, give one entry with itemCount 5.
        /// </summary>
        public static List<ActivityStateForAppScope> GetGroupedStateCounts(List<int> stateCounts, List<ActivityStateForAppScope> groupedActivityStates) {
            List<ActivityStateForAppScope> ret = new List<ActivityStateForAppScope>();
            foreach (var item in stateCounts.Select((n, i) => new { value = n, index = i })) {
                var n = item.value;
                if (n > 0) {
                    var added_to_grouped_state = false;
                    foreach (var grp_state in ret) {
                        if (grp_state.included_states.Contains(item.index + 1)) {
                            grp_state.itemCount += n;
                            added_to_grouped_state = true;
                            break;
                        }
                    }
                    if (!added_to_grouped_state) {
                        foreach (var grp_state in groupedActivityStates) {
                            if (grp_state.included_states.Contains(item.index + 1)) {
                                // The count goes on a new instance, so the entries in
                                // `groupedActivityStates` keep their own itemCount.
                                var newActivityCount = new ActivityStateForAppScope(grp_state);
                                newActivityCount.itemCount = n;
                                ret.Add(newActivityCount);
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        public static async Task<List<ActivityStateForAppScope>> GetStateCountSummaryForScopedNodes(PivotNode_VM parent_node, List<PivotNode_VM> scoped_nodes, List<ActivityStateForAppScope> groupedActivityStates) {

            // Quick check.
            if (parent_node == null || scoped_nodes == null || scoped_nodes.Count == 0) return null;

            // Add up how many states should be shown for the scoped nodes.
            List<ActivityStateForAppScope> ret = null;
            // If a scoped node has the parent's raw value, every child counts toward the total;
            // otherwise only children whose description matches a scoped node count.
            var flat_items = scoped_nodes.Where(q => q.RawAttribValue == parent_node.RawAttribValue).FirstOrDefault();
            PivotNode_VM flat_item = null;
            if (scoped_nodes.Count == 1 && scoped_nodes[0] == parent_node) return GetGroupedStateCounts(parent_node.StateCount, groupedActivityStates);
            foreach (PivotNode_VM node in parent_node.Children) {

                // Provision for where a parent node is flat (has no children) due to not having had its children loaded yet,
                // and where the state count rows returned from SP say the node itself has states. See IMs 197100 & 196834.
                if (flat_items == null) {
                    // This is looked up afresh for each child, so a match made for one child does
                    // not carry over to the next.
                    flat_item = scoped_nodes.Where(q => q.Description == node.Description).FirstOrDefault();
                }
                if (node.StateCount.Count > 0 && flat_item != null) {
                    flat_item.StateCount = node.StateCount;
                }

                // Now do the main bulk of work for this method.
                if (flat_items != null || flat_item != null) {
                    // Merges entries by group index: a matching index adds its itemCount to the
                    // existing entry, and a new index is appended. The result is null if no child
                    // matched.
                    var sub_grouped = PivotNode_VM.GetGroupedStateCounts(node.StateCount, groupedActivityStates);
                    if (ret == null) {
                        ret = sub_grouped;
                    } else {
                        bool found = false;
                        foreach (var grp_state in sub_grouped) {
                            for (int i = 0; i < ret.Count; i++) {
                                var ex_grp_state = ret[i];
                                if (grp_state.index == ex_grp_state.index) {
                                    ex_grp_state.itemCount += grp_state.itemCount;
                                    found = true;
                                    break;
                                } else if (found) {
                                    break;
                                }
                            }
                            if (!found) {
                                ret.Add(grp_state);
                            }
                            found = false;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// A final-level node takes its counts from the first row alone. A folder node matches each
        /// child to the row whose `Attrib_Value` equals the child's raw value and sums those counts
        /// into its own. Children without a row keep their earlier counts, and rows without a child
        /// are ignored.
        /// </summary>
        public void LoadStateCounts(List<spPivot_GetStateCounts_Row> rows) {
            this.StateCount = new List<int>();
            if (rows == null || rows.Count == 0) return;
            if (this.isFinalLevel) {
                PivotNode_VM.LoadStateCounts_FromDataRow(null, this, rows[0]);
            } else {
                foreach (PivotNode_VM child in this.Children) {
                    foreach (var row in rows) {
                        if (row.Attrib_Value == child.RawAttribValue) {
                            PivotNode_VM.LoadStateCounts_FromDataRow(this, child, row);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads `Activity_State` indexes 1 to 18, never 0, so each node ends with 18 entries. For
        /// the parent, an entry is appended the first time and added to afterwards: children with 2
        /// and 3 items in state 1 leave the parent's `StateCount[0]` at 5.
        /// </summary>
        private static void LoadStateCounts_FromDataRow(PivotNode_VM pn, PivotNode_VM cn, spPivot_GetStateCounts_Row row) {
            cn.StateCount = new List<int>();
            int num;
            int i;
            for (i = 1; i <= 18; i++) {
                {
                    num = row.Activity_State[i];
                    cn.StateCount.Add(num);
                    if (pn != null) {
                        if (pn.StateCount.Count < i) {
                            pn.StateCount.Add(num);
                        } else {
                            pn.StateCount[i - 1] += num;
                        }
                    }
                }
            }
        }
    }
}
