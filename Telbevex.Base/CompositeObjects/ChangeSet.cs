/*
 * Describes one change to an activity: the data values and sign-offs to apply, the ruleset,
 * template and description it was raised from, and the state to move to. Members marked JsonIgnore
 * stay out of JSON, so after a round trip their ids read 0 and their strings null.
 */
using System.Collections.Generic;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.Objects;

namespace Telbevex.Base.CompositeObjects
{
    public class ChangeSet
    {
        /// <summary>
        /// Members after Success number on from it: ExceptionAtTrafficRouter is 2, ExceptionAtAPI 3
        /// and ExceptionCallingAPI 4. No member is 0, so a default value matches none of them.
        /// </summary>
        public enum UploadStatus
        {
            UnknownError = -1
            , Success = 1
            , ExceptionAtTrafficRouter
            , ExceptionAtAPI
            , ExceptionCallingAPI
        }

        public int Activity_id { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public int ChangeSet_id { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int Project_id { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public int TeamAE_id { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int TeamTelbevex_id { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int User_id { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string User_Comments { get; set; }

        public int Raising_Ruleset_id { get; set; }
        public string Raising_Desc { get; set; }
        public int Raising_Template_id { get; set; }
        public int Raising_SimObj_Manual_Id { get; set; }

        public List<Tuple2_IntString> DataChanges { get; set; }
        public List<Tuple2_BoolInt> DataSignoffs { get; set; }

        public string AdhocCustomDescription { get; set; }
        public ActivityInstance.State NewState { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public ActivityInstance temp_ai_loaded { get; set; }
    }
}
