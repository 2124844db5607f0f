using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    /// <summary>
    /// Client of the master (Telbevex) server. Path rule (ApiClientBase): GET {baseUri}/api/{Operation}?{argName}={value}&amp;...,
    /// POST {baseUri}/api/{Operation} with the string as a JSON string body; Operation = the method name without _GETAsync/_POSTAsync.
    /// </summary>
    public class MobileTelbevexApiClient : ApiClientBase
    {
        /// <param name="disposeHttpClient">Accepted as the generated client took it; the HttpClient stays the caller's.</param>
        /// <param name="subscriptionKey">API gateway key of the generated client; the app passes "" and none is sent.</param>
        public MobileTelbevexApiClient(string baseUri, HttpClient httpClient, ServiceClientCredentials credentials, bool disposeHttpClient, string subscriptionKey) : base(baseUri, httpClient, credentials) { }

        /// <summary>The Telbevex user for the signed-in account's claims.</summary>
        public Task<Telbevex_Base_Objects_User> AuthenticatedUser_GETAsync(string oid, string iss, string display_name, string email, string family_name, string given_name)
            => GetAsync<Telbevex_Base_Objects_User>("AuthenticatedUser", ("oid", oid), ("iss", iss), ("display_name", display_name), ("email", email), ("family_name", family_name), ("given_name", given_name));

        /// <summary>
        /// Follows the path rule above: a user_id of 7 becomes user_id=7 in the query of GET
        /// {baseUri}/api/ProjectSelection.
        /// </summary>
        public Task<Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_Root_ListCAPTU> ProjectSelection_GETAsync(int user_id, bool includePending)
            => GetAsync<Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_Root_ListCAPTU>("ProjectSelection", ("user_id", user_id), ("includePending", includePending));

        /// <summary>Answers the Rel_Parent_User.enStatus of the user's membership of the team with that activation code.</summary>
        public Task<int> ApplyForTeam_GETAsync(int user_id, string activation_code, string message)
            => GetAsync<int>("ApplyForTeam", ("user_id", user_id), ("activation_code", activation_code), ("message", message));

        /// <summary>Logs the access; TheString of the answer is the AE server's base address.</summary>
        public Task<Telbevex_Api_Base_Models_StringModel> AccessProject_GETAsync(int user_id, int proj_id, int team_id, string device, string version)
            => GetAsync<Telbevex_Api_Base_Models_StringModel>("AccessProject", ("user_id", user_id), ("proj_id", proj_id), ("team_id", team_id), ("device", device), ("version", version));

        /// <summary>
        /// The answer body is read as object and discarded. Callers get only completion or an
        /// exception.
        /// </summary>
        public Task DeleteMyAccount_GETAsync(int user_id)
            => GetAsync<object>("DeleteMyAccount", ("user_id", user_id));

        /// <summary>
        /// The report string is sent as a JSON string body to {baseUri}/api/ErrorForSupport, and
        /// the server's call info comes back.
        /// </summary>
        public Task<Telbevex_Base_TrafficRouterCallInfo> ErrorForSupport_POSTAsync(string report)
            => PostAsync<Telbevex_Base_TrafficRouterCallInfo>("ErrorForSupport", report);
    }
}
