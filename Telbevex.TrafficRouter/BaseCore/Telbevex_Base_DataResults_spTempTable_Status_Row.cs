
/*
 * Maps a JSON object holding an optional timestamp with offset and an optional list of integers
 * onto Newtonsoft.Json-annotated properties.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_DataResults_spTempTable_Status_Row 
    {
        /// <summary>
        /// In expressions inside this class, the simple name DateTime binds to this property and
        /// not to the System type, so qualify the type wherever it is meant.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dateTime", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? DateTime { get; set; }
    
        /// <summary>
        /// Deserializing this list fails if the JSON holds a number outside the int range or a null
        /// element.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("activityStatus", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<int> ActivityStatus { get; set; }
    

    }

}
