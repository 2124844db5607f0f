/*
 * Sends the current user, a serialized source call info and a list of debug log entries to the
 * support endpoint as one delimited text body, and reports success as a bool. There is no local
 * cache, so the SQL steps are stubs.
 */
using Telbevex.Base;
using Telbevex.TrafficRouter.BaseCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    /// <summary>
    /// ASSUMES USER HAS BEEN DETERMINED
    /// </summary>
    public class ErrorForSupportRoute : BaseTrafficRoute<bool>
    {
        private List<Tuple<string, string, string>> DebugLogs = null;
        private TrafficRouterCallInfo callinfo_source = null;

        public ErrorForSupportRoute(PipelineMobileTelbevex pipeline, TrafficRouterCallInfo callinfo_source, List<Tuple<string, string, string>> debugLogs) : base(pipeline, true)
        {
            this.callinfo_source = callinfo_source;
            this.DebugLogs = debugLogs;
        }

        /// <summary>
        /// Sends the current user, the source call info and the debug logs to support.
        /// Returns true when the API reports no exception.
        /// </summary>
        public override async Task<bool> GetFromApiAsync()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(this.pipeline.currentUser.D);
            sb.AppendLine(this.pipeline.currentUser.GetEmail());
            sb.AppendLine(TelbevexConstants.Delim1);

            // The JSON is appended without a line break, so the delimiter follows it on the same
            // line. With no source call info, the two delimiters sit on consecutive lines.
            if (this.callinfo_source != null)
            { 
                sb.Append(this.callinfo_source.SerializeToJson());
            }
            sb.AppendLine(TelbevexConstants.Delim1);

            if (this.DebugLogs != null)
            {
                foreach (Tuple<string, string, string> t in this.DebugLogs)
                {
                    // Each tuple becomes one line; for example, ("E", "Sync", "timeout") gives [E]
                    // Sync +++ timeout.
                    sb.AppendLine($"[{t.Item1}] {t.Item2} +++ {t.Item3}");
                }
            }           

            Telbevex_Base_TrafficRouterCallInfo results = await pipeline.api.ErrorForSupport_POSTAsync(sb.ToString());

            if (results != null && results.ExceptionEncountered == false)
            {
                return true;
            }
            else
            {
                return false;
            }         
        }
        public override async Task<bool> GetFromSqlAsync()
        {
            // Go also returns this false in Offline mode and after any exception, so false cannot
            // tell a failed send from one never attempted.
            return false;
        }       
        public override async Task UpdateSqlAsync(bool existing, bool fresh)
        {
            //nothing to do at the moment
        }
    }
}
