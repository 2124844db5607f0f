/*
 * Wraps a TrafficRouterCallInfo together with a Tuple2_BoolString as one named Tuple type, adding
 * no members.
 */
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_BoolString: Tuple<TrafficRouterCallInfo,Tuple2_BoolString> {
        public Tuple2_TrafficRouterCallInfo_BoolString(TrafficRouterCallInfo item1, Tuple2_BoolString item2) : base(item1, item2) {
        }
    }
    
}
