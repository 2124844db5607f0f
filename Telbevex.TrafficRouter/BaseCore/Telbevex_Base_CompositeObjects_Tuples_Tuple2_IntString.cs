
/*
 * JSON pair of an int under item1 and a string under item2.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_IntString
    {
        /// <summary>
        /// Nullable, so a missing item1 reads as null, not 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("item1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item1 { get; set; }
        [Newtonsoft.Json.JsonProperty("item2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Item2 { get; set; }
    }
}
