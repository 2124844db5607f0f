
/*
 * JSON model of the payload of MobileAEApiClient.SimObjectWrapper_GETAsync. It holds one XObj with
 * two related XObj lists, two connection lists, coordinates as text and a relationships model;
 * each property is optional and left out when null.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_CompositeObjects_SimObjectWrapper
    {
        [Newtonsoft.Json.JsonProperty("obj", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_External_XObj Obj { get; set; }
        /// <summary>
        /// ConnPnts and RefFiles share the XObj model of Obj; a missing list stays null rather than
        /// empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("connPnts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_External_XObj> ConnPnts { get; set; }
        [Newtonsoft.Json.JsonProperty("refFiles", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_External_XObj> RefFiles { get; set; }
        /// <summary>
        /// Block and Wiring use two different connection models, XHighLevelConn and XLowLevelConn.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("block", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_External_XHighLevelConn> Block { get; set; }
        [Newtonsoft.Json.JsonProperty("wiring", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_External_XLowLevelConn> Wiring { get; set; }
        /// <summary>
        /// GeoCoords arrives as a single string, and nothing here parses it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("geoCoords", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GeoCoords { get; set; }
        [Newtonsoft.Json.JsonProperty("relationships", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Sim_Relationships Relationships { get; set; }
    }
}
