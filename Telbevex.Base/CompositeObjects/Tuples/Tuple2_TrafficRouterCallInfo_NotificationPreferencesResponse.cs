/*
 * Names the pair of a TrafficRouterCallInfo and a NotificationPreferencesResponse as its own
 * class; the constructor body is empty and only forwards both values.
 */
using Telbevex.Base.Notifications;
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {

    public class Tuple2_TrafficRouterCallInfo_NotificationPreferencesResponse :
        Tuple<TrafficRouterCallInfo, NotificationPreferencesResponse> {
        
        public Tuple2_TrafficRouterCallInfo_NotificationPreferencesResponse(TrafficRouterCallInfo item1,
            NotificationPreferencesResponse item2) : base(item1, item2) {}
    
    }
    
}
