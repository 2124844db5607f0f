/*
 * Gives a TrafficRouterCallInfo and a List of PendingAccessRequest one named Tuple type; the
 * constructor adds nothing beyond passing both on.
 */
using Telbevex.Base.Notifications;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_List_PendingAccessRequest: Tuple<TrafficRouterCallInfo,List<PendingAccessRequest>> {
        public Tuple2_TrafficRouterCallInfo_List_PendingAccessRequest(TrafficRouterCallInfo item1, List<PendingAccessRequest> item2) : base(item1, item2) {
        }
    }
    
}
