
/*
 * JSON model of an object's hierarchy details: ids, a description, two hierarchy strings and three
 * optional integer ids. Every key is optional and left out when null.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_DataResults_DAD_ObjectHierarchyDetails
    {
        /// <summary>
        /// Ids is one string, not a list, and nothing here splits or parses it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ids", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ids { get; set; }
        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
        /// <summary>
        /// HierarchyString and HierarchyString_NoView arrive as separate keys, with no link between
        /// them in this model.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hierarchyString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HierarchyString { get; set; }
        [Newtonsoft.Json.JsonProperty("hierarchyString_NoView", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HierarchyString_NoView { get; set; }
        /// <summary>
        /// The three ids are nullable, so an absent key reads as null rather than 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("layer_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Layer_id { get; set; }
        [Newtonsoft.Json.JsonProperty("parent_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Parent_id { get; set; }
        [Newtonsoft.Json.JsonProperty("view_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? View_id { get; set; }
    }
}
