/*
 * Routes a typed data fetch between a local database and a remote API. Subclasses supply the three
 * abstract steps. Go runs Go_InBackground, which reads locally, stops there when offline, and
 * otherwise queries the API and writes the fresh result back. Failures are recorded on callinfo
 * instead of being thrown.
 */
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.Base;
using Telbevex.TrafficRouter.BaseSQLite;
using Microsoft.Rest;
using System;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.MobileAE
{
    public abstract class BaseTrafficRoute<T1>
    {

        public abstract Task<T1> GetFromSqlAsync();
        public abstract Task<T1> GetFromApiAsync();
        public abstract Task UpdateSqlAsync(T1 existing, T1 fresh);
        protected BasicAEParams aeParams;

        public TrafficRouterCallInfo callinfo; //this gets allocated during the BaseTrafficRoute constructor


        #region Constructor

        /// <summary>
        /// The call label joins the concrete subclass name with the parameter summary, and
        /// timestamp logging is switched on only when setLogging is true.
        /// </summary>
        public BaseTrafficRoute(BasicAEParams aeParams, bool setLogging)
        {
            this.aeParams = aeParams;
            this.callinfo = new TrafficRouterCallInfo(GetType().Name + " - " + aeParams.ToString());
            if (setLogging)
            {
                callinfo.timestamp_enabled = setLogging;
                callinfo.timestamp_pfx.Add(GetType().Name);
            }
        }
        #endregion


        #region Methods



        /// <summary>
        /// With runInSameThread false, the fetch runs as a thread-pool task through Task.Run, and
        /// the caller awaits the same result either way.
        /// </summary>
        public async Task<T1> Go(bool forceOfflineForThisCall = false, bool runInSameThread=false)
        {
            T1 resultsOffline;
            if (runInSameThread==true)
                resultsOffline = await Go_InBackground(forceOfflineForThisCall);
            else
                resultsOffline = await Task.Run(() => Go_InBackground(forceOfflineForThisCall));
            return resultsOffline;
        }




        public virtual async Task<T1> Go_InBackground(bool forceOfflineForThisCall)
        {
            T1 resultsOffline = default(T1); // initializing early in case of exceptions

            T1 resultsOnline;

            try
            {
                // A forced offline call reads the local database even when LocalDbEnabled is
                // false.
                if (this.aeParams.pipeline.LocalDbEnabled || forceOfflineForThisCall )
                {
                    resultsOffline = await this.GetFromSqlAsync();
                    this.callinfo.AddTimestamp("Local DB queried.");
                }

                if (aeParams.pipeline.ConnMethod == PipelineBase.ConnMethods.Offline || forceOfflineForThisCall)
                {
                    return resultsOffline;
                }

                // The refresh returns the call info to keep using, so later timestamps and
                // exceptions go on the returned object.
                callinfo = await aeParams.pipeline.RefreshTokenIfNeeded(callinfo);

                resultsOnline = await this.GetFromApiAsync();
                this.callinfo.AddTimestamp("API queried.");

                // UpdateSqlAsync gets both results so it can reconcile them; if the local read was
                // skipped, existing holds the default value.
                if (aeParams.pipeline.LocalDbEnabled && resultsOnline != null )
                {
                    await this.UpdateSqlAsync(resultsOffline, resultsOnline);
                    this.callinfo.AddTimestamp("Local DB updated.");
                }

                return resultsOnline;

            }
            catch (Exception ex)
            {
                // A failure at any step falls back to whatever the local read produced, or to the
                // default if that read had not completed.
                this.callinfo.SetException(ex);
                return resultsOffline;
            }
        }


        #endregion



    }

}
