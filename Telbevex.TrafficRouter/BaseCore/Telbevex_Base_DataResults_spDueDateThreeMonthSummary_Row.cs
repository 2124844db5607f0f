
#nullable disable

namespace Telbevex.TrafficRouter.BaseCore
{
    /// <summary>
    /// Generated from JSON Schema
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Telbevex_Base_DataResults_spDueDateThreeMonthSummary_Row
    {
        [Newtonsoft.Json.JsonProperty("before_Completed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Before_Completed { get; set; }

        [Newtonsoft.Json.JsonProperty("before_Flagged", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Before_Flagged { get; set; }

        [Newtonsoft.Json.JsonProperty("before_Overdue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Before_Overdue { get; set; }

        [Newtonsoft.Json.JsonProperty("current_Completed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Current_Completed { get; set; }

        [Newtonsoft.Json.JsonProperty("current_Flagged", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Current_Flagged { get; set; }

        [Newtonsoft.Json.JsonProperty("current_Overdue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Current_Overdue { get; set; }

        [Newtonsoft.Json.JsonProperty("current_Planned", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Current_Planned { get; set; }

        [Newtonsoft.Json.JsonProperty("next_Completed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Next_Completed { get; set; }

        [Newtonsoft.Json.JsonProperty("next_Flagged", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Next_Flagged { get; set; }

        [Newtonsoft.Json.JsonProperty("next_Planned", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Next_Planned { get; set; }
    }
}
