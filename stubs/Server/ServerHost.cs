// Stands in for the Telbevex master server and the activity-engine (AE) server, which can't be had here: both on one
// loopback address (the master's AccessProject answers that same address as the AE server's), each call of
// MobileTelbevexApiClient and MobileAEApiClient taken by the README's path rule: GET api/{Operation}?{arg}=...,
// POST api/{Operation} with a JSON string body; a bearer token is required; answers are Newtonsoft JSON of the DTOs.
using System.Buffers.Text;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Telbevex.Server
{
    /// <summary>One call: its query arguments, its JSON string body, the bearer token's claims and the address it came to.</summary>
    public class Call
    {
        public IQueryCollection Query;
        public string Body, BaseUrl;
        public JObject Claims;

        public string Str(string name) => Query.TryGetValue(name, out var v) ? v.ToString() : null;
        public int Int(string name) => int.TryParse(Str(name), out int i) ? i : throw new Refusal(400, $"Argument {name} missing.");
        public bool Bool(string name) => bool.TryParse(Str(name), out bool b) && b;
        public string Claim(string name) => Claims?[name] is JArray values ? (string)values.FirstOrDefault() : (string)Claims?[name];
    }

    public static class ServerHost
    {
        public static string DefaultDataPath => Path.Combine(AppContext.BaseDirectory, "data.json");

        /// <summary>Starts the servers on 127.0.0.1 (port 0: a free one) with what the data file holds; the Store is in app.Services.
        /// Stop with app.StopAsync().</summary>
        public static async Task<(WebApplication app, string baseUrl)> StartAsync(string dataPath = null, int port = 0)
        {
            var store = Store.Load(dataPath ?? DefaultDataPath);
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(k => k.Listen(IPAddress.Loopback, port));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            app.MapMethods("/api/{operation}", new[] { "GET", "POST" }, (HttpContext http, string operation) => Answer(http, operation, store));
            await app.StartAsync();
            return (app, app.Urls.First().TrimEnd('/') + "/");
        }

        static async Task Answer(HttpContext http, string operation, Store store)
        {
            var call = new Call { Query = http.Request.Query, BaseUrl = $"{http.Request.Scheme}://{http.Request.Host}/" };
            try
            {
                string token = http.Request.Headers.Authorization.ToString();
                if (!token.StartsWith("Bearer ")) throw new Refusal(401, "A bearer token is required.");
                try { call.Claims = JObject.Parse(Encoding.UTF8.GetString(Base64Url.DecodeFromChars(token.Substring(7).Split('.')[1]))); }
                catch (Exception) { throw new Refusal(401, "The bearer token can't be read."); }
                if (HttpMethods.IsPost(http.Request.Method))
                    call.Body = JsonConvert.DeserializeObject<string>(await new StreamReader(http.Request.Body).ReadToEndAsync());
                object answer;
                lock (store) answer = store.Answer(operation, call);
                http.Response.ContentType = "application/json";
                await http.Response.WriteAsync(JsonConvert.SerializeObject(answer));
            }
            catch (Exception e)
            {
                http.Response.StatusCode = (e as Refusal)?.Status ?? 500;
                await http.Response.WriteAsync(e.Message);
            }
        }
    }
}
