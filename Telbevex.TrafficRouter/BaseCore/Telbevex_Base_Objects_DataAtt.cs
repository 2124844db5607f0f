
/*
 * An Obj holding one DataRec; since DataAtt is itself an Obj, its systemAtts can nest further
 * attributes.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_DataAtt : Telbevex_Base_Objects_Obj
    {
        [Newtonsoft.Json.JsonProperty("dataRec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_DataRec DataRec { get; set; }
    }
}
