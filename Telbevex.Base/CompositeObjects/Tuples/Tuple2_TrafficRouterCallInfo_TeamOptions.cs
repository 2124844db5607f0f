/*
 * Pairs a TrafficRouterCallInfo with a TeamOptions as one named Tuple type, reached through Item1
 * and Item2.
 */
using Telbevex.Base.Business;
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_TeamOptions: Tuple<TrafficRouterCallInfo,TeamOptions> {
        public Tuple2_TrafficRouterCallInfo_TeamOptions(TrafficRouterCallInfo item1, TeamOptions item2) : base(item1, item2) {
        }
    }
    
}
