
/*
 * A named layer and the tree items placed on it. The JSON keys layer_id and layer_Name keep their
 * own casing, and each item may carry child nodes, since items use the tree's node type.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Sim_Relationships_Layer
    {
        [Newtonsoft.Json.JsonProperty("layer_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Layer_id { get; set; }
        [Newtonsoft.Json.JsonProperty("layer_Name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Layer_Name { get; set; }
        [Newtonsoft.Json.JsonProperty("items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_Sim_Relationships_Item> Items { get; set; }
    }
}
