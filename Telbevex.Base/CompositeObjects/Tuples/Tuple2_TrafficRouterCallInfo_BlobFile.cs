/*
 * Names the pair of a TrafficRouterCallInfo and a BlobFile; the constructor only passes both to
 * Tuple.
 */
using Telbevex.Base.Objects;
using System;

namespace Telbevex.Base.CompositeObjects.Tuples {
    
    public class Tuple2_TrafficRouterCallInfo_BlobFile: Tuple<TrafficRouterCallInfo,BlobFile> {
        public Tuple2_TrafficRouterCallInfo_BlobFile(TrafficRouterCallInfo item1, BlobFile item2) : base(item1, item2) {
        }
    }
    
}
