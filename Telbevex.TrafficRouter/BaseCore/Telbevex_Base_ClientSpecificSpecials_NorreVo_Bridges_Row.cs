using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

#nullable enable annotations
namespace Telbevex.TrafficRouter.BaseCore {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.3.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Telbevex_Base_ClientSpecificSpecials_NorreVo_Bridges_Row
    {
        [Newtonsoft.Json.JsonProperty("layer_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Layer_id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("idType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int IdType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("idSubType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int IdSubType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
        
        [Newtonsoft.Json.JsonProperty("constructionYear", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ConstructionYear { get; set; }
        
        [Newtonsoft.Json.JsonProperty("principalInspectionFrequency", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PrincipalInspectionFrequency { get; set; }
        
        [Newtonsoft.Json.JsonProperty("eo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Eo { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rs_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Rs_id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("activity_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Activity_id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("activity_State", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Activity_State { get; set; }
        
        [Newtonsoft.Json.JsonProperty("smsrDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? SmsrDate { get; set; }
        
        [Newtonsoft.Json.JsonProperty("aeDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? AeDate { get; set; }
        
        [Newtonsoft.Json.JsonProperty("inspectionType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int InspectionType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("acceptedDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? AcceptedDate { get; set; }
        
        [Newtonsoft.Json.JsonProperty("lastPrincipal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int LastPrincipal { get; set; }
        
        [Newtonsoft.Json.JsonProperty("lastInspection", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int LastInspection { get; set; }
        
        [Newtonsoft.Json.JsonProperty("nextPrincipalDue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? NextPrincipalDue { get; set; }
        
        [Newtonsoft.Json.JsonProperty("nextInspectionDue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? NextInspectionDue { get; set; }
        
        [Newtonsoft.Json.JsonProperty("isNextInspectionPrincipal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsNextInspectionPrincipal { get; set; }
    }
}
