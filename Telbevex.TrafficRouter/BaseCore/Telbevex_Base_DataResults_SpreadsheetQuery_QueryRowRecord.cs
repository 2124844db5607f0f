
/*
 * Maps one JSON row object onto .NET properties through Newtonsoft.Json attributes, so a single
 * deserialize call builds the whole tree: an ActivityInstance, an XObj and lists of DataRec and
 * Tuple3 objects. Every property is optional. A missing or null key leaves the property null, and
 * null properties are left out when the object is written back.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_DataResults_SpreadsheetQuery_QueryRowRecord 
    {
        [Newtonsoft.Json.JsonProperty("ai", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityInstance Ai { get; set; }
    
        [Newtonsoft.Json.JsonProperty("xo", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_External_XObj Xo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dataRecs", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataRec> DataRecs { get; set; }
    
        /// <summary>
        /// Left null when the key is absent, so check for null before iterating. An empty JSON
        /// array gives an empty list instead, and it is written back as an empty array because only
        /// null values are dropped.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("planned_records", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_CompositeObjects_Tuples_Tuple3_IntIntInt> Planned_records { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pe", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_PivotData_PivotE Pe { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isEditable", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsEditable { get; set; }
    
        /// <summary>
        /// Typed object, so Newtonsoft keeps whatever JSON kind arrives: integers typically come
        /// back as long, fractions as double, and objects or arrays as JObject or JArray. Code that
        /// compares two rows by this value must allow for mixed kinds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sortValue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public object SortValue { get; set; }
    
        [Newtonsoft.Json.JsonProperty("rs_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Rs_id { get; set; }
    

    }

}
