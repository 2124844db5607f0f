/*
 * Named pair of a TrafficRouterCallInfo and an int, built only through Tuple's constructor.
 */
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_int: Tuple<TrafficRouterCallInfo,int> {
        public Tuple2_TrafficRouterCallInfo_int(TrafficRouterCallInfo item1, int item2) : base(item1, item2) {
        }
    }
    
}
