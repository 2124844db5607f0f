/*
 * Pairs a TrafficRouterCallInfo with a List of ActivityInstance; the list reference goes to base
 * unchanged, so Item2 returns that same list.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_List_ActivityInstance: Tuple<TrafficRouterCallInfo,List<ActivityInstance>> {
        public Tuple2_TrafficRouterCallInfo_List_ActivityInstance(TrafficRouterCallInfo item1, List<ActivityInstance> item2) : base(item1, item2) {
        }
    }
    
}
