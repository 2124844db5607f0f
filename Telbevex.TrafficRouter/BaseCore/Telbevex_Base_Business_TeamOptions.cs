using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable enable annotations
namespace Telbevex.TrafficRouter.BaseCore {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Telbevex_Base_Business_TeamOptions {
        [Newtonsoft.Json.JsonProperty("teamAE", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Team? TeamAE { get; set; }
        [Newtonsoft.Json.JsonProperty("emailSubs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<Telbevex_Base_CompositeObjects_Tuples_Tuple2_UserRel_Email_Parent_User>? EmailSubs { get; set; }
        [Newtonsoft.Json.JsonProperty("pivotTrees", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<Telbevex_Base_CompositeObjects_Tuples_Tuple2_IntString>? PivotTrees { get; set; }
    }
}
