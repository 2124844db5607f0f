using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable enable annotations
namespace Telbevex.TrafficRouter.BaseCore {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Telbevex_Base_CompositeObjects_ActivityFullyLoaded {
        [Newtonsoft.Json.JsonProperty("activity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityInstance? Activity { get; set; }
        
        [Newtonsoft.Json.JsonProperty("externalMatch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel? ExternalMatch { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rs_ai", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel? Rs_ai { get; set; }
        
        [Newtonsoft.Json.JsonProperty("simWrapper", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_CompositeObjects_SimObjectWrapper? SimWrapper { get; set; }
        
        [Newtonsoft.Json.JsonProperty("activityRuleset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityRuleset? ActivityRuleset { get; set; }
        
        [Newtonsoft.Json.JsonProperty("assignedTeamMembers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<Telbevex_Base_Objects_User>? AssignedTeamMembers { get; set; }
        
        [Newtonsoft.Json.JsonProperty("assignedUserCategory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? AssignedUserCategory { get; set; }
        
        [Newtonsoft.Json.JsonProperty("lastModifiedTicks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LastModifiedTicks { get; set; }
        
        [Newtonsoft.Json.JsonProperty("dataSignoffs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<Telbevex_Base_ViewModels_DataSignoff_VM>? DataSignoffs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("dataRecHistory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<Telbevex_Base_CompositeObjects_ActivityDataRecHistory>? DataRecHistory { get; set; }
        
        [Newtonsoft.Json.JsonProperty("isActivityDataEntryEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsActivityDataEntryEnabled { get; set; }
        
        [Newtonsoft.Json.JsonProperty("isDataSignoffsEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsDataSignoffsEnabled { get; set; }
    }
}
