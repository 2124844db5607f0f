
/*
 * An Obj with two database connection records, dbInfoLorvoTec and dbInfoDAD, both DbConnInfo;
 * either stays null, and is absent from JSON, when not sent.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_Project : Telbevex_Base_Objects_Obj
    {
        [Newtonsoft.Json.JsonProperty("dbInfoLorvoTec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_DbConnInfo DbInfoLorvoTec { get; set; }
        [Newtonsoft.Json.JsonProperty("dbInfoDAD", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_DbConnInfo DbInfoDAD { get; set; }
    }
}
