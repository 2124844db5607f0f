
/*
 * An Obj that carries a file's raw bytes; Newtonsoft.Json writes and reads the byte array as a
 * single base64 string.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_Objects_BlobFile : Telbevex_Base_Objects_Obj
    {
        [Newtonsoft.Json.JsonProperty("contents", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public byte[] Contents { get; set; }
    }
}
