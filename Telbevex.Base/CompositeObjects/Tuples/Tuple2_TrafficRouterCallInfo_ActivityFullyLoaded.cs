/*
 * Gives the pairing of a TrafficRouterCallInfo with an ActivityFullyLoaded its own class name;
 * Item1 and Item2 hold the two values.
 */
using System;
using Telbevex.Base.Objects;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_ActivityFullyLoaded: Tuple<TrafficRouterCallInfo,ActivityFullyLoaded> {
        public Tuple2_TrafficRouterCallInfo_ActivityFullyLoaded(TrafficRouterCallInfo item1, ActivityFullyLoaded item2) : base(item1, item2) {
        }
    }
    
}
