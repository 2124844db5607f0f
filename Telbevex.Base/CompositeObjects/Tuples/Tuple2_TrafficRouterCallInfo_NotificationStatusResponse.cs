/*
 * Pairs a TrafficRouterCallInfo with a NotificationStatusResponse under one type name; the values
 * are read back through Item1 and Item2.
 */
using Telbevex.Base.Notifications;
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_NotificationStatusResponse: Tuple<TrafficRouterCallInfo,NotificationStatusResponse> {
        public Tuple2_TrafficRouterCallInfo_NotificationStatusResponse(TrafficRouterCallInfo item1, NotificationStatusResponse item2) : base(item1, item2) {
        }
    }
    
}
