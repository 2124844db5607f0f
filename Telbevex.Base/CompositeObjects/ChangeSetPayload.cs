/*
 * Wraps a batch of ChangeSets with the BasePayload identifiers, notification emails, user and
 * system comments, file additions and a special-circumstance flag with its ids, and moves the
 * whole object to and from JSON. SerializeToJson and DeserializeFromJson work on strings, while
 * SerializeToPath and DeserializeFromPath work on files. All four go through Json.NET's default
 * member rules, so public fields such as ude_userComments are included and Log_filename is not.
 */
using System.Collections.Generic;
using System.IO;
using Telbevex.Base.Business;
using Newtonsoft.Json;

namespace Telbevex.Base.CompositeObjects
{
    public class ChangeSetPayload : BasePayload
    {
        /// <summary>
        /// Normal shares None's value 0, so the rest run from 1 for AssignToExecutionTeam to 7 for
        /// RemovingAssignmentToUserCategory. Json.NET writes them as these numbers, so reordering
        /// the members changes the meaning of stored payloads.
        /// </summary>
        public enum enSpecialCircumstances
        {
            None = 0
            , Normal = None
            , AssignToExecutionTeam
            , AssignToTeamMembers
            , RemovingAssignmentToExecutionTeam
            , RemovingAssignmentToTeamMembers
            , PC_Final_Approval
            , AssignToUserCategory
            , RemovingAssignmentToUserCategory
        }

        public List<ChangeSet> ChangeSets { get; set; } = new List<ChangeSet>();

        public List<string> Emails { get; set; }
        public string EmailSubject { get; set; }
        public List<Business.FileAddition> ude_fileAdditions;
        public string ude_systemComments;
        public string ude_userComments;

        [Newtonsoft.Json.JsonIgnore]
        public string Log_filename { get; set; }

        public enSpecialCircumstances SpecialCircumstances { get; set; }
        public int SimulateTeamAE_id { get; set; }
        public List<int> SpecialCircumstances_ids { get; set; }

        public string SpecialCircumstances_UserCategory { get; set; }

        /// <summary>
        /// Null members such as an unset Emails are skipped, and reading them back leaves them
        /// null. ChangeSets starts as an empty list, so it is written even when it holds no items.
        /// </summary>
        public string SerializeToJson()
        {
            JsonSerializer ser = new JsonSerializer();
            ser.NullValueHandling = NullValueHandling.Ignore;

            var sb = new System.Text.StringBuilder();
            using (var sw = new StringWriter(sb))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                ser.Serialize(writer, this);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Unlike SerializeToJson, nulls are written here. StreamWriter creates the file at path or
        /// overwrites it.
        /// </summary>
        public void SerializeToPath(string path)
        {
            JsonSerializer ser = new JsonSerializer();

            using (var sw = new StreamWriter(path))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                ser.Serialize(writer, this);
            }
        }

        public static ChangeSetPayload DeserializeFromPath(string path)
        {
            JsonSerializer ser = new JsonSerializer();

            using (var sw = new StreamReader(path))
            using (JsonReader writer = new JsonTextReader(sw))
            {
                return ser.Deserialize<ChangeSetPayload>(writer);
            }
        }

        public static ChangeSetPayload DeserializeFromJson(string json)
        {
            return JsonConvert.DeserializeObject<ChangeSetPayload>(json);
        }
    }
}
