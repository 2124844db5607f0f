
/*
 * One data record of four optional integers and an untyped value, and not derived from Obj. Each
 * member is skipped in JSON when null, so unset fields are absent rather than sent as zero.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_DataRec
    {
        [Newtonsoft.Json.JsonProperty("dt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Dt { get; set; }
        [Newtonsoft.Json.JsonProperty("idA", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdA { get; set; }
        [Newtonsoft.Json.JsonProperty("idD", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdD { get; set; }
        [Newtonsoft.Json.JsonProperty("idO", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdO { get; set; }
        /// <summary>
        /// Declared as object, so Newtonsoft.Json fills it with the JSON's own kind of value: an
        /// integer arrives as a long, a fraction as a double, and an object or array as a JToken.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("v", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object V { get; set; }
    }
}
