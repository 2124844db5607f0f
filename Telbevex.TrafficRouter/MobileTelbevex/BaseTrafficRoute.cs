/*
 * Runs one data request through an optional local SQLite copy and an online API, with each
 * subclass supplying the read, fetch and update steps for result type T1. Go_InBackground reads
 * the local copy first and returns it when offline. Otherwise it refreshes the token, calls the
 * API and writes fresh results back. Failures are recorded on callinfo rather than thrown.
 */
using Telbevex.Base;
using System;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    #region Template          
    public abstract class BaseTrafficRoute<T1>
    {
        /// <summary>
        /// May be replaced by the object RefreshTokenIfNeeded returns, so read it after Go
        /// completes rather than keeping an earlier reference.
        /// </summary>
        public TrafficRouterCallInfo callinfo;

        public abstract Task<T1> GetFromSqlAsync();
        public abstract Task<T1> GetFromApiAsync();
        public abstract Task UpdateSqlAsync(T1 existing, T1 fresh);

        public PipelineMobileTelbevex pipeline { get; set; }
        public BaseTrafficRoute(PipelineMobileTelbevex pipeline, bool setLogging)
        {
            this.pipeline = pipeline;

            this.callinfo = new TrafficRouterCallInfo(GetType().Name ?? "");

            if(setLogging)
            {
                this.callinfo.timestamp_enabled = setLogging;
                this.callinfo.timestamp_pfx.Add(GetType().Name);
            }            
        }

        public async Task<T1> Go(bool forceOfflineForThisCall = false)
        {
            // Task.Run unwraps the inner Task<T1>, so awaiting Go yields the final value.
            return await Task.Run(() => 
            { 
                return this.Go_InBackground(forceOfflineForThisCall); 
            });
        }
        public async Task<T1> Go_InBackground(bool forceOfflineForThisCall)
        {
            // Stays default when the local DB is off or its read throws, so both the offline exit
            // and the catch can return default.
            T1 resultsOffline = default;
            T1 resultsOnline;

            try
            {
                /*
                 * query local sql
                 */
                if (this.pipeline.LocalDbEnabled || forceOfflineForThisCall)
                {
                    resultsOffline = await this.GetFromSqlAsync();
                    this.callinfo.AddTimestamp("Local DB queried.");
                }

                /*
                 * offline exit
                 */
                if (this.pipeline.ConnMethod == PipelineMobileTelbevex.ConnMethods.Offline || forceOfflineForThisCall)
                {
                    return resultsOffline;
                }

                this.callinfo = await this.pipeline.RefreshTokenIfNeeded(this.callinfo);

                /*
                 * query online
                 */
                resultsOnline = await this.GetFromApiAsync();                 
                this.callinfo.AddTimestamp("API queried.");

                /*
                 * update local sql
                 */
                if (this.pipeline.LocalDbEnabled && resultsOnline != null)
                {
                    // resultsOffline holds the old local state here because the same
                    // LocalDbEnabled flag gated the read above.
                    await this.UpdateSqlAsync(resultsOffline, resultsOnline);
                    this.callinfo.AddTimestamp("Local DB updated.");
                }       
                
                /*
                 * return
                 */
                return resultsOnline;
            }
            catch (Exception e)
            { 
                // Any failure returns the local result instead, even one thrown by UpdateSqlAsync
                // after the API call succeeded.
                this.callinfo.SetException(e);
                return resultsOffline;
            }     
        } 
    }
    #endregion
}
