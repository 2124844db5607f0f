
/*
 * Holds three views of related objects: a flat list of contained children, a tree whose nodes nest
 * further nodes, and nodes grouped into layers. Tree and layer entries share the Item type, so the
 * same node shape appears in both; each list is null and omitted from JSON when absent.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Sim_Relationships
    {
        [Newtonsoft.Json.JsonProperty("containedChildren", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_External_XObj> ContainedChildren { get; set; }
        [Newtonsoft.Json.JsonProperty("treeNodes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_Sim_Relationships_Item> TreeNodes { get; set; }
        [Newtonsoft.Json.JsonProperty("layerLinks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_Sim_Relationships_Layer> LayerLinks { get; set; }
    }
}
