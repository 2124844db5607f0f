
/*
 * JSON model of a composite answer: five objects of the base Obj model under o1 to o5, five
 * relations under rel0 to rel4, a project and a team-user relation. Every property may be absent
 * from the JSON, and a null one is omitted when serialized.
 */
namespace Telbevex.TrafficRouter.BaseCore
{
    public partial class Telbevex_Base_CompositeObjects_ClientAssetProjectTeamUser
    {
        /// <summary>
        /// Declared as the base Obj model. Under Newtonsoft's default settings, fields that a more
        /// specific object sends but the base model lacks are dropped on reading.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("o1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj O1 { get; set; }
        [Newtonsoft.Json.JsonProperty("o2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj O2 { get; set; }
        [Newtonsoft.Json.JsonProperty("o3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj O3 { get; set; }
        [Newtonsoft.Json.JsonProperty("o4", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj O4 { get; set; }
        [Newtonsoft.Json.JsonProperty("o5", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Obj O5 { get; set; }
        /// <summary>
        /// Rel0 to Rel4 all use the same Rel model; their keys start at rel0, while the objects
        /// start at o1.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rel0", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel Rel0 { get; set; }
        [Newtonsoft.Json.JsonProperty("rel1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel Rel1 { get; set; }
        [Newtonsoft.Json.JsonProperty("rel2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel Rel2 { get; set; }
        [Newtonsoft.Json.JsonProperty("rel3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel Rel3 { get; set; }
        [Newtonsoft.Json.JsonProperty("rel4", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel Rel4 { get; set; }
        /// <summary>
        /// Project uses its own Project model rather than the base Obj model.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("project", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Project Project { get; set; }
        /// <summary>
        /// The JSON key keeps its underscore, team_user, and maps to the Rel_Parent_User model
        /// rather than the plain Rel model.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("team_user", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel_Parent_User Team_user { get; set; }
    }
}
