using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;

namespace Telbevex.TrafficRouter.BaseCore
{
    /// <summary>
    /// The transport of MobileAEApiClient and MobileTelbevexApiClient. Path rule:
    ///   GET  {baseUri}/api/{Operation}?{argName}={value}&amp;...  (values URI-escaped, bools as true/false, null strings left out)
    ///   POST {baseUri}/api/{Operation}  with the string argument as a JSON string body (application/json)
    /// Operation is the client method's name without _GETAsync/_POSTAsync, argName the method's parameter name.
    /// The credentials sign each request (TokenCredentials: Authorization: Bearer token); the answer is read with Newtonsoft;
    /// a status other than 2xx throws ApiException with the status code and the response text.
    /// </summary>
    public abstract class ApiClientBase
    {
        private readonly string baseUri;
        private readonly HttpClient httpClient;
        private readonly ServiceClientCredentials credentials;

        protected ApiClientBase(string baseUri, HttpClient httpClient, ServiceClientCredentials credentials)
        {
            // A base URI ending in '/' would otherwise produce "//api/" in every request path.
            this.baseUri = baseUri.TrimEnd('/');
            this.httpClient = httpClient;
            this.credentials = credentials;
        }

        protected Task<T> GetAsync<T>(string operation, params (string name, object value)[] args)
        {
            // Null values drop the whole pair, so the server sees the parameter as absent, not
            // empty. Names are not escaped. Example: ("user_id", 5), ("states", null),
            // ("showCompleted", true) gives "user_id=5&showCompleted=true".
            string query = string.Join("&", args.Where(x => x.value != null).Select(x => x.name + "=" +
                Uri.EscapeDataString(x.value is bool b ? (b ? "true" : "false") : Convert.ToString(x.value, CultureInfo.InvariantCulture))));
            // With no non-null arguments, no "?" is appended.
            return SendAsync<T>(HttpMethod.Get, operation, query.Length > 0 ? "?" + query : "", null);
        }

        protected Task<T> PostAsync<T>(string operation, string body)
        {
            // The body is serialized as a JSON string, so abc is sent as "abc" with quotes and a
            // null body as null.
            return SendAsync<T>(HttpMethod.Post, operation, "", new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
        }

        private async Task<T> SendAsync<T>(HttpMethod method, string operation, string query, HttpContent content)
        {
            using var request = new HttpRequestMessage(method, baseUri + "/api/" + operation + query) { Content = content };
            // Without credentials the request is sent unsigned.
            if (credentials != null)
                await credentials.ProcessHttpRequestAsync(request, CancellationToken.None).ConfigureAwait(false);

            // No token is passed, so only HttpClient.Timeout bounds this call.
            using var response = await httpClient.SendAsync(request).ConfigureAwait(false);
            // Read before the status check so the error text can go into ApiException.
            string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Only response headers are copied into ApiException.Headers. Content headers are not
            // included.
            if (!response.IsSuccessStatusCode)
                throw new ApiException(operation, "The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").",
                    (int)response.StatusCode, text, response.Headers.ToDictionary(h => h.Key, h => h.Value), null);

            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
