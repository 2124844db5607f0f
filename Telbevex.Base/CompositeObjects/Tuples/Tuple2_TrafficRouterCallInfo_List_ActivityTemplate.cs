/*
 * Pairs a TrafficRouterCallInfo with a List of ActivityTemplate; the list reference goes to base
 * unchanged, so Item2 returns that same list.
 */
using Telbevex.Base.Objects;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_List_ActivityTemplate: Tuple<TrafficRouterCallInfo,List<ActivityTemplate>> {
        public Tuple2_TrafficRouterCallInfo_List_ActivityTemplate(TrafficRouterCallInfo item1, List<ActivityTemplate> item2) : base(item1, item2) {
        }
    }
    
}
