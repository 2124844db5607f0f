
/*
 * Extends Obj with a list of template attributes, each a DataAtt, sent under "templateAtts" and
 * left out of JSON when null.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_ActivityTemplate : Telbevex_Base_Objects_Obj
    {
        [Newtonsoft.Json.JsonProperty("templateAtts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_DataAtt> TemplateAtts { get; set; }
    }
}
