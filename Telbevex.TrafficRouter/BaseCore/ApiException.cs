using System;
using System.Collections.Generic;

namespace Telbevex.TrafficRouter.BaseCore
{
    /// <summary>
    /// An API call answered with a status other than 2xx, or with a body that could not be read (GenericClientHelper).
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// TransientErrorDetector reads this property by name through reflection and requires an
        /// int.
        /// </summary>
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// Example: operation "Files", status 500 gives "Files: &lt;message&gt;\n\nStatus:
        /// 500\nResponse: \n&lt;text&gt;". A null operation drops the prefix.
        /// </summary>
        public ApiException(string operation, string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base((operation == null ? "" : operation + ": ") + message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response, innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}
