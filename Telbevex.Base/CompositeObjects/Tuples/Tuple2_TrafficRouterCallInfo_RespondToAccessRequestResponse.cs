/*
 * Gives the pairing of a TrafficRouterCallInfo with a RespondToAccessRequestResponse a dedicated
 * class name; it adds no members beyond Tuple's.
 */
using Telbevex.Base.Notifications;
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_RespondToAccessRequestResponse: Tuple<TrafficRouterCallInfo,RespondToAccessRequestResponse> {
        public Tuple2_TrafficRouterCallInfo_RespondToAccessRequestResponse(TrafficRouterCallInfo item1, RespondToAccessRequestResponse item2) : base(item1, item2) {
        }
    }
    
}
