using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;

#nullable enable annotations
namespace Telbevex.TrafficRouter.BaseCore {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Telbevex_Base_CompositeObjects_ActivityDataRecHistory {
        [Newtonsoft.Json.JsonProperty("idD", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdD { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lastModified_Date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastModified_Date { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lastModified_UserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LastModified_UserId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lastModified_User", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? LastModified_User { get; set; }
    }
}
