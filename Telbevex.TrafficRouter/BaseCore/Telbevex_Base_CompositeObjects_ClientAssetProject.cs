using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

#nullable enable annotations
namespace Telbevex.TrafficRouter.BaseCore {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Telbevex_Base_CompositeObjects_ClientAssetProject {
        [Newtonsoft.Json.JsonProperty("hasChildren", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasChildren { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rel0", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel? Rel0 { get; set; }
        
        [Newtonsoft.Json.JsonProperty("o1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj? O1 { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rel1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel? Rel1 { get; set; }
        
        [Newtonsoft.Json.JsonProperty("o2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj? O2 { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rel2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel? Rel2 { get; set; }
        
        [Newtonsoft.Json.JsonProperty("o3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj? O3 { get; set; }
        
        [Newtonsoft.Json.JsonProperty("client", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Client? Client { get; set; }
        
        [Newtonsoft.Json.JsonProperty("asset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Asset? Asset { get; set; }
        
        [Newtonsoft.Json.JsonProperty("project", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Project? Project { get; set; }
    }
}
