
/*
 * JSON answer of MobileAEApiClient.Adhocs_GETAsync: the call info under item1 and a list of
 * activity templates under item2.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityTemplate
    {
        [Newtonsoft.Json.JsonProperty("item1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        /// <summary>
        /// A missing item2 leaves the list null, not empty; each entry converts through A2B_Obj.Go.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("item2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_ActivityTemplate> Item2 { get; set; }
    }
}
