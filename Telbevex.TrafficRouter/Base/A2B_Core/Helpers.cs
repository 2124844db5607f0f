/*
 * Converts BaseCore three-int tuples into Tuple3_IntIntInt, one at a time or as a list;
 * A2B_SpreadsheetQuery uses the list form for planned records.
 */
using System.Collections.Generic;
using tr = Telbevex.TrafficRouter.BaseCore;
using b1 = Telbevex.Base.CompositeObjects.Tuples;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class Helpers
    {
        public static b1.Tuple3_IntIntInt ConvertTuple(TrafficRouter.BaseCore.Telbevex_Base_CompositeObjects_Tuples_Tuple3_IntIntInt a)
        {
            if (a == null) return null;

            // All three items must have values.
            return new b1.Tuple3_IntIntInt(a.Item1.Value, a.Item2.Value, a.Item3.Value);
        }

        public static List<b1.Tuple3_IntIntInt> ConvertTupleList(IList<tr.Telbevex_Base_CompositeObjects_Tuples_Tuple3_IntIntInt> a)
        {
            if (a == null) return null;

            List<b1.Tuple3_IntIntInt> o = new List<b1.Tuple3_IntIntInt>();

            foreach (var x in a)
            {
                // Null elements come back as null, keeping the list's length and order.
                o.Add(ConvertTuple(x));
            }

            return o;
        }
    }
}
