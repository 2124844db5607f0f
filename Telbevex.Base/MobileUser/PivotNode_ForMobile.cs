using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telbevex.Base.DataResults;
using Telbevex.Base.ViewModels;
using Telbevex.Base.ViewModels.Pivot;

namespace Telbevex.Base.MobileUser
{
    /// <summary>
    /// A pivot node as the phone holds it: filled from the AE server's answer (A2B_Pivot) or from the local cache,
    /// children included, so the table-building members of a server-side node are not used here.
    /// </summary>
    public class PivotNode_ForMobile : PivotNode_VM
    {
        public int pt_id { get; set; }
        /// <summary>
        /// Hides the base Children with new. Code holding the node as PivotNode_VM sees the base
        /// list, not this one, so fill and read children through this type.
        /// </summary>
        public new List<PivotNode_ForMobile> Children { get; set; } = new List<PivotNode_ForMobile>();
        /// <summary>The local change set still waiting for upload for this node's activity (a ChangeSetForMobile row).</summary>
        public object ChangeSet { get; set; }
        public Microsoft.Maui.Graphics.Color GlyphColor { get; set; }
        /// <summary>Travel mode: the descriptions of the nodes from the top down to this one, joined by TelbevexConstants.Delim1.</summary>
        public string ParentHierarchy { get; set; }

        /// <summary>The raw values of the parents and this node from the top, joined by TelbevexConstants.Delim1 (parentValues of PivotNode_GET).</summary>
        public string GetRawValues()
        {
            // Walks up while the parent is a PivotNode_ForMobile; any other parent ends the chain.
            // For example, top "A" and child "B" give "A" + Delim1 + "B". An empty result from the
            // parents is treated as no parent.
            string parents = (ParentNode as PivotNode_ForMobile)?.GetRawValues();
            return string.IsNullOrEmpty(parents) ? RawAttribValue : parents + TelbevexConstants.Delim1 + RawAttribValue;
        }

        /// <summary>
        /// Children created by shared node code are mobile nodes too.
        /// </summary>
        public override GenericNode_VM NewChildNode(GenericCore_VM core) => new PivotNode_ForMobile();
        /// <summary>
        /// Table building is not done here and these members throw, so nodes must arrive already
        /// filled.
        /// </summary>
        public override Task<string> BuildTable(PivotCore_VM core) => throw new NotSupportedException();
        public override Task DropTempTable(PivotCore_VM core, string tempTableRef) => throw new NotSupportedException();
        public override Task<List<spPivot_Activities2_Row>> FetchChildren_Activities(PivotCore_VM core, string tempTableRef, int maxResults) => throw new NotSupportedException();
        public override Task<List<spPivot_Folders2_Row>> FetchChildren_Folders(PivotCore_VM core, string tempTableRef, int level, int isFinalLevel, int sortOnPivotTree) => throw new NotSupportedException();
        public override Task<List<ActivityStateForAppScope>> FetchStateCountsForNodeAndChildren(PivotCore_VM core, string tempTable, List<int> visibleActivityStates, List<ActivityStateForAppScope> groupedActivityStates) => throw new NotSupportedException();
        public override Task RestrictTableToJustUserAssigned(PivotCore_VM core, string tempTableRef, int user_id) => throw new NotSupportedException();
    }
}
