/*
 * Named pair of a TrafficRouterCallInfo and a List of XObj; Tuple supplies Item1, Item2 and
 * equality.
 */
using Telbevex.Base.External;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_List_XObj: Tuple<TrafficRouterCallInfo,List<XObj>> {
        public Tuple2_TrafficRouterCallInfo_List_XObj(TrafficRouterCallInfo item1, List<XObj> item2) : base(item1, item2) {
        }
    }
    
}
