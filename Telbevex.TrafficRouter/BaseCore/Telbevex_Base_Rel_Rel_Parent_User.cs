
/*
 * A Rel that also carries a whole UserAccessEvent object, latestUserAccessEvent, which is omitted
 * from JSON when null.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Rel_Rel_Parent_User : Telbevex_Base_Rel_Rel
    {
        [Newtonsoft.Json.JsonProperty("latestUserAccessEvent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_UserAccessEvent LatestUserAccessEvent { get; set; }
    }
}
