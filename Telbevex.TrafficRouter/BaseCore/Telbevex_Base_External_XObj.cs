
/*
 * Maps a JSON object onto Newtonsoft.Json-annotated properties: several single-letter values, an
 * id and project number, a last-modified timestamp, two lists of DataAtt entries and five
 * free-form strings. Every property is optional, so missing or null keys read as null, and null
 * properties are left out of the output. The query row record nests an instance of it as its Xo
 * property.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_External_XObj 
    {
        [Newtonsoft.Json.JsonProperty("b", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? B { get; set; }
    
        [Newtonsoft.Json.JsonProperty("c", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? C { get; set; }
    
        [Newtonsoft.Json.JsonProperty("d", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string D { get; set; }
    
        [Newtonsoft.Json.JsonProperty("e", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? E { get; set; }
    
        [Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Id { get; set; }
    
        /// <summary>
        /// SystemAtts and SummaryAtts hold the same element type but are separate lists. Nothing
        /// here keeps them in step or removes entries that appear in both.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("systemAtts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataAtt> SystemAtts { get; set; }
    
        [Newtonsoft.Json.JsonProperty("a", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ObjTypes? A { get; set; }
    
        /// <summary>
        /// Newtonsoft reads an ISO 8601 string into DateTimeOffset with its offset intact and
        /// writes it back with that offset. Two values from different offsets are compared as
        /// instants, not by local clock time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lastModified", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastModified { get; set; }
    
        [Newtonsoft.Json.JsonProperty("project", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Project { get; set; }
    
        [Newtonsoft.Json.JsonProperty("summaryAtts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataAtt> SummaryAtts { get; set; }
    
        /// <summary>
        /// None of these strings is validated. An empty string is kept and written out while null
        /// is dropped, so the two survive a round trip as different values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("locationString", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocationString { get; set; }
    
        [Newtonsoft.Json.JsonProperty("typeString", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TypeString { get; set; }
    
        [Newtonsoft.Json.JsonProperty("iconString", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IconString { get; set; }
    
        [Newtonsoft.Json.JsonProperty("layerString", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LayerString { get; set; }
    
        [Newtonsoft.Json.JsonProperty("otherString", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherString { get; set; }
    

    }

}
