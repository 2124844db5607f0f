using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.Base.Resilience
{
    /// <summary>
    /// FAIL-SAFE by construction. Anything this class does NOT positively recognise
    /// as transient is reported as <b>not transient</b>, which makes
    /// <see cref="RouteResiliencePipeline"/> propagate it UNCHANGED and at most-once.
    /// </summary>
    public static class TransientErrorDetector
    {
        /// <summary>
        /// Wider set for routes that are idempotent in intent, so an ambiguous
        /// failure is STILL safe to retry. Extends
        /// <see cref="IsDefinitivelyPreExecution"/> with conditions that do not prove
        /// the work never ran.
        /// </summary>
        public static bool IsTransient(Exception ex)
        {
            // Ends the recursion down the InnerException chain.
            if (ex == null) return false;

            // Everything that is definitively pre-execution is also transient here.
            if (IsDefinitivelyPreExecution(ex)) return true;

            // The SQL numbers below are accepted only here, not as pre-execution, so they are
            // retried only on idempotent routes.
            if (TryGetSqlNumber(ex, out int sql))
            {
                switch (sql)
                {
                    case -2:    // timeout
                    case 64:    // connection limit / net error
                    case 233:   // connection init error
                    case 1222:  // lock request timeout: only the statement was rolled back
                    case 10053:
                    case 10054:
                    case 10060:
                    case 10928: // resource limit
                    case 10929: // resource limit
                        return true;
                }
            }

            if (ex is TimeoutException) return true;
            // Only the cancellation form without a token (a client timeout) is
            // retried; a cancellation requested through a token is not.
            if (ex is TaskCanceledException tce && tce.CancellationToken == CancellationToken.None)
                return true;   // aborted by HttpClient.Timeout

            // Also covers a connection reset while the response is being read, when the request
            // may already have run.
            if (ex is IOException) return true;
            // Any socket error code counts here, unlike the narrow list in
            // IsDefinitivelyPreExecution.
            if (ex is SocketException) return true;

            // Generated clients throw ApiException (not derived from any of the above).
            if (IsApiExceptionWithStatus(ex, 408, 429, 502, 504)) return true;

            // A wrapper is judged by its cause, e.g. an HttpRequestException around a
            // SocketException. The chain ends at null.
            return IsTransient(ex.InnerException);
        }

        /// <summary>
        /// The ONLY set that may ever be retried when the caller must stay
        /// at-most-once. Every member below indicates the request never started
        /// executing on the server, so a retry cannot double-apply a change.
        /// Deliberately excludes TimeoutException, TaskCanceledException and
        /// IOException: a timed-out POST may still have committed, and a connection
        /// reset mid-response is indistinguishable from success.
        /// </summary>
        public static bool IsDefinitivelyPreExecution(Exception ex)
        {
            // Ends the recursion down the InnerException chain.
            if (ex == null) return false;

            if (TryGetSqlNumber(ex, out int sql))
            {
                switch (sql)
                {
                    // SqlClient could not reach the server at all.
                    case 17:    // not accepting connections / cannot connect
                    case 53:    // could not open a connection
                    case 1205:  // deadlock victim: statement was rolled back
                    case 11001: // no such host
                    // Azure SQL
                    case 40197: // service error
                    case 40501: // service busy
                    case 40613: // database unavailable
                    case 49918: // cannot process request, not enough resources
                    case 49919: // too many create/update
                    case 49920: // too many operations
                        return true;
                }
            }

            // A SocketException is decided here. Its inner exception is never examined.
            if (ex is SocketException se)
            {
                switch (se.SocketErrorCode)
                {
                    case SocketError.NetworkUnreachable:
                    case SocketError.ConnectionRefused:
                    case SocketError.HostUnreachable:
                    case SocketError.HostNotFound:
                    case SocketError.TryAgain:   // DNS: temporary failure, so still not applied
                        return true;
                }
                // Codes not listed above, e.g. ConnectionReset, give false, since the request may
                // have reached the server.
                return false;
            }

            // HttpClient raises HttpRequestException when it never obtained a response
            // (name resolution, TLS, connection refused). StatusCode is null in that
            // case, but also when the connection drops while the response is read,
            // so only the inner cause can show the request never started.
            if (ex is HttpRequestException hre && hre.StatusCode == null)
                return IsDefinitivelyPreExecution(hre.InnerException);

            // 503 specifically: the request was rejected by the endpoint BEFORE it was
            // processed. This does NOT extend to 408/502/504, which mean a gateway or
            // proxy in front of a server that may have ACCEPTED the request and is
            // still working on it.
            if (IsApiExceptionWithStatus(ex, 503))
                return true;

            // Our own typed "could not reach the backend" exception.
            if (ex is NetworkConnectivityException)
                return true;

            return IsDefinitivelyPreExecution(ex.InnerException);
        }

        /// <summary>
        /// Reflective, so this file carries NO dependency on either provider package.
        /// Matches the SqlException type of either SqlClient by its full name.
        /// </summary>
        private static bool TryGetSqlNumber(Exception ex, out int number)
        {
            // Number is 0 on every false return.
            number = 0;
            // Compared by full type name, so a subclass or another type named SqlException does
            // not match.
            var full = ex.GetType().FullName;
            if (full != "Microsoft.Data.SqlClient.SqlException"
                && full != "System.Data.SqlClient.SqlException")
                return false;

            var prop = ex.GetType().GetProperty("Number");
            // A missing or non-int Number property gives false.
            if (prop?.GetValue(ex) is int n) { number = n; return true; }
            return false;
        }

        /// <summary>Matches on TYPE NAME and the integer StatusCode property.</summary>
        private static bool IsApiExceptionWithStatus(Exception ex, params int[] statuses)
        {
            // Name-based: the generated ApiException classes share no common type.
            if (!ex.GetType().Name.StartsWith("ApiException", StringComparison.Ordinal))
                return false;

            // BaseCore.ApiException exposes an int StatusCode, so it matches. Renaming that
            // property or changing its type would silently stop the retry matches.
            var statusProp = ex.GetType().GetProperty("StatusCode");
            if (statusProp?.GetValue(ex) is int s)
                return Array.Exists(statuses, x => x == s);
            return false;
        }
    }
}
