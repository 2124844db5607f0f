
/*
 * A node of a relationship tree that wraps an external object with its type, location and depth,
 * links to its parent by id and holds its child nodes as the same type, so a whole tree is one
 * nested JSON value.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Sim_Relationships_Item
    {
        [Newtonsoft.Json.JsonProperty("xobj", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_External_XObj Xobj { get; set; }
        [Newtonsoft.Json.JsonProperty("type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }
        [Newtonsoft.Json.JsonProperty("location", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Location { get; set; }
        [Newtonsoft.Json.JsonProperty("depth", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Depth { get; set; }
        /// <summary>
        /// Set on its own and not derived from ChildNodes; nothing here keeps the two in step, so
        /// true alongside a null ChildNodes is representable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasChildren", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasChildren { get; set; }
        /// <summary>
        /// A parent id rather than a reference, which lets a node taken out of the tree still name
        /// its parent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("idParent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdParent { get; set; }
        [Newtonsoft.Json.JsonProperty("childNodes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_Sim_Relationships_Item> ChildNodes { get; set; }
    }
}
