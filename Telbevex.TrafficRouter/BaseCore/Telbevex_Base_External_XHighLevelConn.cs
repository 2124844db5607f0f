
/*
 * Maps a JSON object of twelve optional values onto nullable properties through Newtonsoft.Json
 * attributes: ids, subtype numbers, descriptions, position and side. Every value type is nullable
 * and NullValueHandling.Ignore is set. A key missing from the input therefore reads as null rather
 * than zero, and null properties are dropped on output. Once read, an absent key and an explicit
 * null cannot be told apart.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_External_XHighLevelConn 
    {
        /// <summary>
        /// Typed int?, so deserialization fails on a JSON number beyond the Int32 range rather than
        /// wrapping it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("project", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Project { get; set; }
    
        [Newtonsoft.Json.JsonProperty("component_Description", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Component_Description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("component_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Component_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("component_idSubType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Component_idSubType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("connector_Description", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Connector_Description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("connector_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Connector_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("connector_idSubType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Connector_idSubType { get; set; }
    
        /// <summary>
        /// Telbevex_Base_External_XLowLevelConn starts with these same twelve JSON keys in the same
        /// order. The two classes share no base type, though, so code that handles both must copy
        /// each property across.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("highLevelConnection_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HighLevelConnection_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("oppositeComponent_Description", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OppositeComponent_Description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("oppositeComponent_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OppositeComponent_id { get; set; }
    
        /// <summary>
        /// Position and Side are plain nullable ints with no range check here, so any integer the
        /// JSON carries is accepted as is.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("position", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Position { get; set; }
    
        [Newtonsoft.Json.JsonProperty("side", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Side { get; set; }
    

    }

}
