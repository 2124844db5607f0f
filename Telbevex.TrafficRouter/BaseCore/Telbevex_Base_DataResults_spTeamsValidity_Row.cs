
/*
 * Maps one JSON row onto nullable properties and a nested Rel_Team_ActivityInstance object through
 * Newtonsoft.Json attributes. Any key that is absent or null stays null and is omitted again on
 * serialization.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_DataResults_spTeamsValidity_Row 
    {
        [Newtonsoft.Json.JsonProperty("activity_D", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Activity_D { get; set; }
    
        [Newtonsoft.Json.JsonProperty("activity_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Activity_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("currState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CurrState { get; set; }
    
        /// <summary>
        /// Has three states: true, false, or null when the key was missing or null. Test with ==
        /// true or == false rather than treating null as either one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("execPassed", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ExecPassed { get; set; }
    
        [Newtonsoft.Json.JsonProperty("team_ai", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel_Team_ActivityInstance Team_ai { get; set; }
    

    }
}
