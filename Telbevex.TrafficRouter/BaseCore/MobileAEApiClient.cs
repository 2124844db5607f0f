/*
 * Typed client for the server's operations. Each method is a one-line call to
 * ApiClientBase.GetAsync or PostAsync, passing the operation name and the parameters as named
 * query arguments. Int arguments are always sent, bools go as true or false, and a null string
 * argument is left out of the query. Every GET answer deserializes into a tuple model holding the
 * call info in Item1 and the payload after it. A non-2xx status throws ApiException from the base
 * class.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;

namespace Telbevex.TrafficRouter.BaseCore
{
    /// <summary>
    /// Client of the activity-engine (AE) server. Path rule (ApiClientBase): GET {baseUri}/api/{Operation}?{argName}={value}&amp;...,
    /// POST {baseUri}/api/{Operation} with the string as a JSON string body; Operation = the method name without _GETAsync/_POSTAsync.
    /// user_id, proj_id and team_id are the current user and the Telbevex project and team; role is (int)TelbevexRoles.
    /// </summary>
    public class MobileAEApiClient : ApiClientBase
    {
        /// <summary>
        /// The base trims trailing slashes from baseUri. With null credentials, requests go out
        /// unsigned, and the HttpClient is used as given and never disposed here.
        /// </summary>
        public MobileAEApiClient(string baseUri, HttpClient httpClient, ServiceClientCredentials credentials) : base(baseUri, httpClient, credentials) { }

        /// <summary>
        /// Example: arguments 7, 2, 3, 1, 42 send GET
        /// {baseUri}/api/ActivityFetch?user_id=7&amp;proj_id=2&amp;team_id=3&amp;role=1&amp;activity_id=42,
        /// and Item2 holds the ActivityFullyLoaded model.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_ActivityFullyLoaded> ActivityFetch_GETAsync(int user_id, int proj_id, int team_id, int role, int activity_id)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_ActivityFullyLoaded>("ActivityFetch", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("role", role), ("activity_id", activity_id));

        /// <summary>
        /// Takes no role argument, unlike ActivityFetch; Item2 is the list of ActivityTemplate
        /// models.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityTemplate> Adhocs_GETAsync(int user_id, int proj_id, int team_id)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityTemplate>("Adhocs", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id));

        /// <summary>
        /// Both flags go into the query as text; for example, isExternal false and
        /// includeBinaryData true add &amp;isExternal=false&amp;includeBinaryData=true. Item2 is
        /// the BlobFile model.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_BlobFile> Files_GETAsync(int user_id, int proj_id, int team_id, int fileObj_id, bool isExternal, bool includeBinaryData)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_BlobFile>("Files", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("fileObj_id", fileObj_id), ("isExternal", isExternal), ("includeBinaryData", includeBinaryData));

        /// <summary>
        /// The states and parentValues strings are URI-escaped, so a comma becomes %2C. Passing
        /// null for either drops that argument from the query instead of sending it.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_PivotNode_VM> PivotNode_GETAsync(int user_id, int proj_id, int team_id, int pt_id, int role, string states, string parentValues, bool restrictToJustThisUser, bool showCompleted)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_PivotNode_VM>("PivotNode", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("pt_id", pt_id), ("role", role), ("states", states), ("parentValues", parentValues), ("restrictToJustThisUser", restrictToJustThisUser), ("showCompleted", showCompleted));

        /// <summary>
        /// The answer type holds two PivotNode_VM models after the call info. Unlike PivotNode,
        /// there is no parentValues or restrictToJustThisUser argument.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM> PivotTop_GETAsync(int user_id, int proj_id, int team_id, int pt_id, int role, string states, bool showCompleted)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM>("PivotTop", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("pt_id", pt_id), ("role", role), ("states", states), ("showCompleted", showCompleted));

        /// <summary>
        /// The search text is escaped, so "pump 3" goes out as query=pump%203; a null query omits
        /// the argument entirely.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance> SearchForActivities_GETAsync(int user_id, int proj_id, int team_id, string query)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance>("SearchForActivities", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("query", query));

        /// <summary>
        /// Takes the same arguments as SearchForActivities, but Item2 is a list of XObj models.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_XObj> SearchForSimObject_GETAsync(int user_id, int proj_id, int team_id, string query)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_XObj>("SearchForSimObject", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("query", query));

        /// <summary>
        /// Looks up by xo_id; Item2 is a list of ActivityInstance models, the same answer type as
        /// SearchForActivities.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance> SimObjectRelatedActivities_GETAsync(int user_id, int proj_id, int team_id, int xo_id)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance>("SimObjectRelatedActivities", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("xo_id", xo_id));

        /// <summary>
        /// Takes the same xo_id argument as SimObjectRelatedActivities, but Item2 is a single
        /// SimObjectWrapper model.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_SimObjectWrapper> SimObjectWrapper_GETAsync(int user_id, int proj_id, int team_id, int xo_id)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_SimObjectWrapper>("SimObjectWrapper", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("xo_id", xo_id));

        /// <summary>
        /// device and version are sent as query strings and left out when null; Item2 is the
        /// TeamOptions model.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_TeamOptions> LogAccessAndReturnTeamOptions_GETAsync(int user_id, int proj_id, int team_id, string device, string version)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_TeamOptions>("LogAccessAndReturnTeamOptions", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("device", device), ("version", version));

        /// <summary>Uploads a ChangeSetPayload (its SerializeToJson text); the answer's result_int is the transaction id.</summary>
        public Task<Telbevex_Base_TrafficRouterCallInfo> ReceivePayload_POSTAsync(string payload)
            => PostAsync<Telbevex_Base_TrafficRouterCallInfo>("ReceivePayload", payload);
    }
}
