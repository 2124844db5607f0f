
/*
 * JSON model holding one string under the key "theString"; Newtonsoft does not require it and
 * omits it when null.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Api_Base_Models_StringModel
    {
        [Newtonsoft.Json.JsonProperty("theString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TheString { get; set; }
    }
}
