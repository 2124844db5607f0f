/*
 * Names the pairing of a TrafficRouterCallInfo with a List of ActivityStateTimelineRow, which
 * becomes Item1 and Item2 of the inherited Tuple.
 */
using Telbevex.Base.DataResults;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_List_ActivityStateTimelineRow: Tuple<TrafficRouterCallInfo,List<ActivityStateTimelineRow>> {
        public Tuple2_TrafficRouterCallInfo_List_ActivityStateTimelineRow(TrafficRouterCallInfo item1, List<ActivityStateTimelineRow> item2) : base(item1, item2) {
        }
    }
    
}
