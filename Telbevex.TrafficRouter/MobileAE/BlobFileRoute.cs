using Telbevex.Base.Business;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using Telbevex.Base;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telbevex.TrafficRouter.Base;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class BlobFileRoute : BaseTrafficRoute<BlobFile>
    {
        private int fileObj_id;
        private bool isExternalDataSource;
        private bool includeBinaryData;

        /// <summary>
        /// Timestamp logging is switched by the pipeline's Mobile_Blobs debug constant.
        /// </summary>
        public BlobFileRoute(BasicAEParams aeParams, int fileObj_id, bool isExternalDataSource, bool includeBinaryData) : base(aeParams, aeParams.pipeline.debugConstants.Mobile_Blobs)
        {
            this.fileObj_id = fileObj_id;
            this.isExternalDataSource = isExternalDataSource;
            this.includeBinaryData = includeBinaryData;
        }

        /// <summary>
        /// Overriden for the special case where we want to return actual results only from APIs.
        /// </summary>
        public override async Task<BlobFile> Go_InBackground(bool forceOfflineForThisCall = false)
        {
            // Setup
            BlobFile resultsOffline = null;
            BlobFile resultsOnline;

            // forceOfflineForThisCall is not consulted in this override. Only ConnMethod keeps the
            // call off the network.
            try
            {
                // See if we will be updating the cache
                if (includeBinaryData == false)
                {
                    // First, attempt to load from local files.
                    if (aeParams.pipeline.LocalDbEnabled)
                    {
                        resultsOffline = await GetFromSqlAsync();
                        callinfo.AddTimestamp("Local DB queried.");
                    }

                    // Without binary data, a local hit returns without going online. Requests that
                    // include binary data always skip the local lookup.
                    if (resultsOffline != null)
                    {
                        return resultsOffline;
                    }
                }

                // Don't go online if we are in offline mode
                if (aeParams.pipeline.ConnMethod == PipelineBase.ConnMethods.Offline)
                {
                    //return null since we don't have local copy and we're offline
                    return resultsOffline;
                }

                // Refresh the token, if needed.
                callinfo = await aeParams.pipeline.RefreshTokenIfNeeded(callinfo);

                resultsOnline = await GetFromApiAsync();
                callinfo.AddTimestamp("API queried.");

                // If there were results, write them back to SQL:
                if (aeParams.pipeline.LocalDbEnabled && resultsOnline != null)
                {
                    // resultsOffline is always null here, because either binary data was requested
                    // or the local lookup missed.
                    await UpdateSqlAsync(resultsOffline, resultsOnline);
                    callinfo.AddTimestamp("Local DB updated.");
                }

                // Return the results.
                return resultsOnline;
            }
            catch (Exception ex)
            {
                // Something bad happened.  Record it.
                callinfo.SetException(ex);

                // Any local hit has already returned, so a null here equals resultsOffline in
                // every case.
                return null;
            }
        }

        /// <summary>
        /// Returns null when the server sends no envelope. Otherwise the server's call info is
        /// merged into callinfo before the blob is converted.
        /// </summary>
        public override async Task<BlobFile> GetFromApiAsync()
        {
            // Go online.  Call the API.
            Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_BlobFile results = await aeParams.pipeline.api.Files_GETAsync(aeParams.pipeline.currentUser.id,
                aeParams.project_id, aeParams.teamTelbevex_id, fileObj_id, isExternalDataSource, includeBinaryData);

            // Handle if there were no results.
            if (results == null)
            {
                return null;
            }

            // Save the call info.
            callinfo.AppendAndUpdate(A2B_TrafficRouterCallInfo.Go(results.Item1));

            // Return the results.
            return A2B_Obj.Go(results.Item2);
        }

        public override async Task<BlobFile> GetFromSqlAsync()
        {
            // Go local.
            return await BlobFileFunctions.GetAsync(aeParams.pipeline.db2.db, callinfo, fileObj_id, isExternalDataSource);
        }

        public override async Task UpdateSqlAsync(BlobFile existing, BlobFile fresh)
        {
            // The base flow never passes null, but a direct caller might.
            if (fresh == null)
            {
                // Nothing to write.
                return;
            }

            // The server gives us a new id we don't want.
            fresh.id = fileObj_id;

            // Because of the id overwrite above, the row is stored under the same fileObj_id that
            // GetFromSqlAsync looks up.
            await BlobFileFunctions.CreateOrUpdateAsync(aeParams.pipeline.db2.db, callinfo, fresh, isExternalDataSource);
        }
    }
}
