/*
 * Deserializes an HTTP response body into a typed object with Newtonsoft.Json in one of two modes.
 * Text mode reads the whole body as a string, keeps that text in the result and logs it to a file
 * on failure. Stream mode feeds the body straight into the serializer and keeps no text. In either
 * mode a JsonException becomes an ApiException carrying the status code and headers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Http;
using Telbevex.Base;
using Newtonsoft.Json;
using System.IO;
using Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.Base.Net7.ApiClientHelpers
{
	public class GenericClientHelper
	{
        /// <summary>
        /// Chooses the mode: true buffers the whole body as a string, false streams it.
        /// </summary>
        public bool ReadResponseAsString { get; set; }
        /// <summary>
        /// Directory prefix for failure logs. The file name is appended directly, so the prefix
        /// needs its trailing separator; null or empty turns logging off.
        /// </summary>
        public string TempDirectory_withEndSlash { get; set; }
        public async Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(HttpResponseMessage response, IReadOnlyDictionary<string, IEnumerable<string>> headers, CancellationToken cancellationToken, JsonSerializerSettings JsonSerializerSettings)
        {
            // A missing response or body is not an error: it yields the type's default value with
            // empty text.
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }

            if (ReadResponseAsString)
            {
                var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    var typedBody = JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                    return new ObjectResponseResult<T>(typedBody, responseText);
                }
                catch (JsonException exception)
                {
                    if (TempDirectory_withEndSlash != null && TempDirectory_withEndSlash.Length > 0)
                    {
                        // The file name joins the tick count and a random number, as in
                        // JsonError_<ticks> - <n>.log. The body, the exception and any inner
                        // exception are then written in that order.
                        Telbevex.Base.Log x = new Telbevex.Base.Log(TempDirectory_withEndSlash + "JsonError_" + System.DateTime.Now.Ticks.ToString() + " - " + Telbevex.Base.Helpers.GetRandomNumber() + ".log");
                        x.Write(responseText, true, true);
                        x.Write(exception.ToString(), true, true);
                        if (exception.InnerException != null)
                        {
                            x.Write(exception.InnerException.ToString(), true, true);
                        }
                    }
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    // Only JsonException is caught; other failures propagate unchanged.
                    throw new Telbevex.TrafficRouter.BaseCore.ApiException(null, message, (int) response.StatusCode, responseText, headers, exception);
                }
            }
            else
            {
                try
                {
                    using (var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var streamReader = new StreamReader(responseStream))
                    using (var jsonTextReader = new JsonTextReader(streamReader))
                    {
                        // The serializer reads from the stream, so the body is never held as a
                        // string and Text stays empty.
                        var serializer = JsonSerializer.Create(JsonSerializerSettings);
                        var typedBody = serializer.Deserialize<T>(jsonTextReader);
                        return new ObjectResponseResult<T>(typedBody, string.Empty);
                    }
                }
                catch (JsonException exception)
                {
                    var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
                    throw new Telbevex.TrafficRouter.BaseCore.ApiException(null, message, (int) response.StatusCode, string.Empty, headers, exception);
                }
            }
        }
    }

    /// <summary>
    /// Pairs the parsed object with the raw body text, which is empty in stream mode or when there
    /// was no body.
    /// </summary>
    public struct ObjectResponseResult<T>
    {
        public ObjectResponseResult(T responseObject, string responseText)
        {
            this.Object = responseObject;
            this.Text = responseText;
        }

        public T Object { get; }

        public string Text { get; }
    }
}
