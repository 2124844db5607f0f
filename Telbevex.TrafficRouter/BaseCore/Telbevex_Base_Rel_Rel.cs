
/*
 * A relation record, not an Obj: its own id, the two ids idP and idC, a type in three parts (rtA
 * from the RelTypes enum, rtB and rtC as integers) and seq. Every member is nullable and left out
 * of JSON when null; subclasses such as Rel_Parent_User add fields for one kind of relation.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Rel_Rel
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Id { get; set; }
        [Newtonsoft.Json.JsonProperty("idP", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdP { get; set; }
        [Newtonsoft.Json.JsonProperty("idC", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IdC { get; set; }
        [Newtonsoft.Json.JsonProperty("rtA", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_RelTypes? RtA { get; set; }
        [Newtonsoft.Json.JsonProperty("rtB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RtB { get; set; }
        [Newtonsoft.Json.JsonProperty("rtC", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RtC { get; set; }
        [Newtonsoft.Json.JsonProperty("seq", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Seq { get; set; }
    }
}
