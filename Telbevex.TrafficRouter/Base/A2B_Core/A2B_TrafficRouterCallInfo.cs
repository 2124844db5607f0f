/*
 * Copies a BaseCore call-info record into a TrafficRouterCallInfo built from its caller, filling
 * the scalar results and rebuilding three lists. Every list is created fresh, so an absent source
 * list yields an empty list rather than null.
 */
using System.Collections.Generic;
using Telbevex.Base.CompositeObjects.Tuples;
using tr = Telbevex.TrafficRouter.BaseCore;
using b2 = Telbevex.Base.TrafficRouterCallInfo;

namespace Telbevex.TrafficRouter.Base.A2B_Core;

public static class A2B_TrafficRouterCallInfo
{
    public static b2 Go(tr.Telbevex_Base_TrafficRouterCallInfo a)
    {
        // There is no null check, so a null a throws here.
        b2 o = new(a.Caller);
        o.elapsed = a.Elapsed.Value;
        o.exceptionEncountered = a.ExceptionEncountered.Value;
        o.result_int = a.Result_int.Value;
        o.result_str = a.Result_str;
        
        
        o.msgs = new List<string>();
        
        if (a.Msgs != null)
        {
            foreach (var x in a.Msgs)
            {
                // Null messages are dropped, so ["a", null, "b"] becomes ["a", "b"].
                if (x != null)
                {
                    o.msgs.Add(x);
                }   
            }
        }
        
        o.result_ints = new List<int>();
        
        if (a.Result_ints != null)
        {
            foreach (var x in a.Result_ints)
            {
                o.result_ints.Add(x);
            }
        }
        
        
        o.timestamps = new List<Tuple2_DoubleString>();
        
        if (a.Timestamps != null)
        {
            foreach (var x in a.Timestamps)
            {
                // Null pairs are skipped; Item1 is cast to double and Item2 is kept as given.
                if (x != null)
                {
                    o.timestamps.Add(new Tuple2_DoubleString((double)x.Item1.Value, x.Item2));
                }   
            }
        }
        
        return o;
    }
}
