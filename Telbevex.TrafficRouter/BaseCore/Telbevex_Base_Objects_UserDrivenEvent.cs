
/*
 * An Obj recording an event with its last-modified time, attached files, and team and user given
 * as strings.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_UserDrivenEvent : Telbevex_Base_Objects_Obj
    {
        /// <summary>
        /// A raw tick count sent as a JSON number; nothing here turns it into a date.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dateLastModifiedTicks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DateLastModifiedTicks { get; set; }
        /// <summary>
        /// Files travel inline, with each BlobFile's bytes as base64, so the event's JSON grows
        /// with their size.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("files", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Objects_BlobFile> Files { get; set; }
        [Newtonsoft.Json.JsonProperty("team", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Team { get; set; }
        [Newtonsoft.Json.JsonProperty("user", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string User { get; set; }
    }
}
