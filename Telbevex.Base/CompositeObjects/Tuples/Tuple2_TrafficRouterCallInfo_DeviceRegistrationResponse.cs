/*
 * Gives a TrafficRouterCallInfo paired with a DeviceRegistrationResponse its own type name; the
 * two values are read back through Item1 and Item2.
 */
using Telbevex.Base.Notifications;
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_DeviceRegistrationResponse: Tuple<TrafficRouterCallInfo,DeviceRegistrationResponse> {
        public Tuple2_TrafficRouterCallInfo_DeviceRegistrationResponse(TrafficRouterCallInfo item1, DeviceRegistrationResponse item2) : base(item1, item2) {
        }
    }
    
}
