/*
 * Builds Tier1 composites from BaseCore records by converting the object through A2B_Obj and the
 * relation through A2B_Rel, then copying the children flag; the list overload maps each element in
 * order, null for null.
 */
using System.Collections.Generic;
using b1 = Telbevex.Base.CompositeObjects.Tier1;
using tr = Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_Tier1
    {
        public static  b1 Go(tr.Telbevex_Base_CompositeObjects_Tier1 a)
        {
            if (a == null) return null;

            var o1 = A2B_Obj.Go(a.O1);
            var rel = A2B_Rel.Go(a.Rel0);

            // HasChildren is read through .Value and must be set.
            return new b1
            {
                o1 = o1,
                rel0 = rel,
                hasChildren = a.HasChildren.Value
            };
        }
        public static List<b1> Go(IList<tr.Telbevex_Base_CompositeObjects_Tier1> a)
        {
            if (a == null) return null;

            List<b1> o = new List<b1>();

            foreach (var x in a)
            {
                o.Add(Go(x));
            }

            return o;
        }
    }
}
