
/*
 * Maps a JSON object onto Newtonsoft.Json-annotated properties. It carries single-letter values
 * (three of them nullable value types), ids for an execution team and a last user-driven event,
 * and five long values named for dates. It also holds lists of DataAtt entries,
 * assignment-and-plan entries and user-driven events. Every property is optional: absent or null
 * keys stay null, and null properties are left out on output. The query row record nests one as
 * its Ai property.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Objects_ActivityInstance 
    {
        [Newtonsoft.Json.JsonProperty("b", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityRuleset_Category? B { get; set; }
    
        [Newtonsoft.Json.JsonProperty("c", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityInstance_State? C { get; set; }
    
        [Newtonsoft.Json.JsonProperty("d", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string D { get; set; }
    
        [Newtonsoft.Json.JsonProperty("e", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? E { get; set; }
    
        [Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("a", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ObjTypes? A { get; set; }
    
        /// <summary>
        /// InstanceAtts and SystemAtts share the DataAtt element type but are separate lists. Each
        /// is null when its key is absent, so each needs its own null check.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("instanceAtts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataAtt> InstanceAtts { get; set; }
    
        [Newtonsoft.Json.JsonProperty("systemAtts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataAtt> SystemAtts { get; set; }
    
        [Newtonsoft.Json.JsonProperty("execution_teamTelbevex_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Execution_teamTelbevex_id { get; set; }
    
        /// <summary>
        /// Not tied to the UserDrivenEvents list, so nothing here checks that this id appears in
        /// it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lastUserDrivenEvent_id", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LastUserDrivenEvent_id { get; set; }
    
        /// <summary>
        /// These date values travel as long? numbers rather than DateTimeOffset, so Newtonsoft does
        /// no date parsing and code must convert them itself. The class does not record the unit or
        /// starting point.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lastModifiedDateTicks", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LastModifiedDateTicks { get; set; }
    
        /// <summary>
        /// The planned, actual and start values are independent. Nothing here requires start before
        /// finish, or an actual finish once a planned one is set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dueDate_planned", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DueDate_planned { get; set; }
    
        [Newtonsoft.Json.JsonProperty("finishDate_planned", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? FinishDate_planned { get; set; }
    
        [Newtonsoft.Json.JsonProperty("finishDate_actual", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? FinishDate_actual { get; set; }
    
        [Newtonsoft.Json.JsonProperty("startDate_planned", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? StartDate_planned { get; set; }
    
        /// <summary>
        /// Both lists are settable and start null on a newly constructed instance, so code that
        /// adds entries must create the list first.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("assignments", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_CompositeObjects_ActivityAssignmentAndPlan> Assignments { get; set; }
    
        [Newtonsoft.Json.JsonProperty("userDrivenEvents", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_UserDrivenEvent> UserDrivenEvents { get; set; }
    

    }

}
