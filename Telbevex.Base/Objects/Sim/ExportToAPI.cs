/*
 * Holds one row of data bound for an external API and converts it to and from JSON with
 * Newtonsoft.Json, either as an in-memory string or through a file at a given path. Only
 * SerializeToJson drops null properties. SerializeToPath writes them as JSON nulls, so the two
 * outputs can differ for the same row.
 */
using Newtonsoft.Json;
using System.IO;
using System.Text;

namespace Telbevex.Base.Objects.Sim
{
    public class ExportToApiRow
    {
        public int untrusted_user_id { get; set; }
        public int proj_id { get; set; }
        public int teamTelbevex_id { get; set; }
        public int columns_for_insert { get; set; }
        public int external_to_dad_id { get; set; }

        public string tagName { get; set; }
        public string layerName { get; set; }
        public string match_type { get; set; }
        public string match_value { get; set; }
        /// <summary>
        /// This is already JSON text, so the row serializes it as an escaped string value, not as a
        /// nested object.
        /// </summary>
        public string column_values { get; set; }//, as a stringified JSON object
        public string locationHierarchy { get; set; }
        public string typeHierarchy { get; set; }

        public string SerializeToJson()
        {
            JsonSerializer serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };

            StringBuilder sb = new StringBuilder();
            // The writers are disposed before sb is read, which flushes the JsonTextWriter's
            // buffered output into the StringBuilder.
            using (StringWriter sw = new StringWriter(sb))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                serializer.Serialize(writer, this);
            }
            return sb.ToString();
        }

        public void SerializeToPath(string path)
        {
            JsonSerializer serializer = new JsonSerializer();

            // StreamWriter(path) creates the file or overwrites an existing one.
            using (StreamWriter sw = new StreamWriter(path))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                serializer.Serialize(writer, this);
            }
        }

        public static ExportToApiRow DeserializeFromPath(string path)
        {
            JsonSerializer serializer = new JsonSerializer();

            using (StreamReader sw = new StreamReader(path))
            using (JsonTextReader reader = new JsonTextReader(sw))
            {
                // A file holding only a JSON null returns null, and a missing file makes
                // StreamReader throw.
                return serializer.Deserialize<ExportToApiRow>(reader);
            }
        }

        public static ExportToApiRow DeserializeFromJson(string json)
        {
            return JsonConvert.DeserializeObject<ExportToApiRow>(json);
        }
    }
}
