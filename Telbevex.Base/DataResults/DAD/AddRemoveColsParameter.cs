/*
 * Carries lists of columns to add and to remove plus a temporary table reference, on top of the
 * BasePayload identifiers. It converts itself to and from JSON through Json.NET.
 */
using Telbevex.Base.CompositeObjects;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;

namespace Telbevex.Base.DataResults.DAD
{
    public class AddRemoveColsParameter : BasePayload
    {
        public List<string> needToAdd { get; set; }
        public List<string> needToRemove { get; set; }
        public string tempTableRef { get; set; }
        
        /// <summary>
        /// Null members, such as an absent needToRemove, are left out, and they read back as null.
        /// </summary>
        public string SerializeToJson()
        {
            JsonSerializer ser = new JsonSerializer();
            ser.NullValueHandling = NullValueHandling.Ignore;

            var sb = new StringBuilder();
            using (var sw = new System.IO.StringWriter(sb))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                ser.Serialize(writer, this);
            }

            return sb.ToString();
        }

        public static AddRemoveColsParameter DeserializeFromJson(string json)
        {
            return JsonConvert.DeserializeObject<AddRemoveColsParameter>(json);
        }

    }
}
