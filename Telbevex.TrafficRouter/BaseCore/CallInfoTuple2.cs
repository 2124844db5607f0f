// ----------------------------------------------------------------------------------------
// This file was manually Generated.  Pretty please maintain this via a service client generator of some type until maintaining by hand is really antiquated.
// {D16BDB46-1F1E-4A27-89A8-99EEB33042B9}
// Changes to this file may cause incorrect behavior and will be lost if the code is regenerated.
// ----------------------------------------------------------------------------------------
using Newtonsoft.Json;

namespace Telbevex.TrafficRouter.BaseCore
{
   [System.CodeDom.Compiler.GeneratedCode("Manual", "1.0.0.0")]
   public class CallInfoTuple2<T> 
    {
        [JsonProperty("item1", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }

        [JsonProperty("item2", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public T Item2 { get; set; }
    }

}
