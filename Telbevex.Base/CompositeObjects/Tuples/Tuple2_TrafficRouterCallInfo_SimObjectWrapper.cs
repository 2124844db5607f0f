/*
 * Named pair of a TrafficRouterCallInfo and a SimObjectWrapper, passed straight to Tuple's
 * constructor.
 */
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_SimObjectWrapper: Tuple<TrafficRouterCallInfo,SimObjectWrapper> {
        public Tuple2_TrafficRouterCallInfo_SimObjectWrapper(TrafficRouterCallInfo item1, SimObjectWrapper item2) : base(item1, item2) {
        }
    }
    
}
