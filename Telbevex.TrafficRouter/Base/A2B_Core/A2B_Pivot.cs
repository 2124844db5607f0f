/*
 * Converts a pivot node model from the server into a PivotNode_ForMobile, along with its
 * ChildrenForJson subtree, and stamps the same pt_id on every node. Absent numbers and flags
 * become 0 and false.
 */
using System.Linq;
using Telbevex.Base.MobileUser;
using tr = Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_Pivot
    {
        /// <summary>
        /// The node and, recursively, its children (ChildrenForJson), all marked with the pivot tree pt_id.
        /// </summary>
        public static PivotNode_ForMobile Go(tr.Telbevex_Base_ViewModels_Pivot_PivotNode_VM a, int pt_id)
        {
            if (a == null) return null;

            var o = new PivotNode_ForMobile
            {
                pt_id = pt_id,
                Obj = A2B_Obj.Go(a.Obj),
                Description = a.Description,
                SubDescription = a.SubDescription,
                Level = a.Level ?? 0,
                isFinalLevel = a.IsFinalLevel ?? false,
                RawAttribValue = a.RawAttribValue,
                RestrictToJustThisUser = a.RestrictToJustThisUser ?? false,
                HasChildren = a.HasChildren ?? false,
            };
            if (a.StateCount != null) o.StateCount = a.StateCount.ToList();
            // Each child recurses with the caller's pt_id, so a whole tree carries one id. A null
            // ChildrenForJson leaves Children unset, and a null child becomes a null entry.
            if (a.ChildrenForJson != null) o.Children = a.ChildrenForJson.Select(c => Go(c, pt_id)).ToList();

            return o;
        }
    }
}
