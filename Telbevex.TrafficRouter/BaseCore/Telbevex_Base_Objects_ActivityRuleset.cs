
/*
 * Maps a JSON object onto Newtonsoft.Json-annotated properties. It carries single-letter values
 * (one sharing its type with ActivityInstance.B), verb and scope text, and a recurring interval.
 * It also holds an execution team, a list of sign-off teams, a template and a list of
 * qualification requirements. Every property is optional: missing or null keys stay null, and null
 * properties are dropped on output.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Objects_ActivityRuleset 
    {
        [Newtonsoft.Json.JsonProperty("b", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityRuleset_Category? B { get; set; }
    
        [Newtonsoft.Json.JsonProperty("c", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? C { get; set; }
    
        [Newtonsoft.Json.JsonProperty("d", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string D { get; set; }
    
        [Newtonsoft.Json.JsonProperty("e", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? E { get; set; }
    
        [Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("a", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ObjTypes? A { get; set; }
    
        [Newtonsoft.Json.JsonProperty("verb", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Verb { get; set; }
    
        /// <summary>
        /// A plain int? with no range check. Zero, negative and null all pass through
        /// deserialization unchanged, so callers must handle each case.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("recurringInterval", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RecurringInterval { get; set; }
    
        [Newtonsoft.Json.JsonProperty("scopeDescription", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ScopeDescription { get; set; }
    
        [Newtonsoft.Json.JsonProperty("rwf", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Rwf { get; set; }
    
        [Newtonsoft.Json.JsonProperty("systemAtts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataAtt> SystemAtts { get; set; }
    
        /// <summary>
        /// A single team object, while SignoffTeams is a list of the same type. The class does not
        /// stop one team from appearing here and in that list, or twice in the list.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("executionTeam", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Team ExecutionTeam { get; set; }
    
        [Newtonsoft.Json.JsonProperty("signoffTeams", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_Team> SignoffTeams { get; set; }
    
        /// <summary>
        /// With Newtonsoft's default reference handling, nested objects are built fresh on each
        /// deserialization. Two rulesets whose JSON describes the same template therefore get
        /// separate Template instances.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("template", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityTemplate Template { get; set; }
    
        /// <summary>
        /// Null when the key is absent and empty for an empty array. Callers that treat both as
        /// having no requirements must check for both.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qualificationRequirements", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_UserQualificationType> QualificationRequirements { get; set; }
    

    }

}
