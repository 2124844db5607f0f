/*
 * Sets up a SQLite-backed pipeline for the mobile app that talks to the mobile API through a
 * MobileAEApiClient built from the current access token. The constructor stores the user and app
 * version, picks the API base address and enables debug constants. In offline mode, opening the
 * pipe only initialises SQLite for the current user and skips the version check; otherwise the
 * base step runs. The api client is built lazily and reused until API_Refresh clears it and builds
 * it again. Fetching user details and loading the root do nothing for this pipe.
 */
using Telbevex.Base.Business;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.Base;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.Base;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Microsoft.Rest;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using static Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary.ActivityWrapperFunctions;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class PipelineMobileAE : PipelineSQLite
    {
        public MobileAEApiClient api { get; set; }
        private const string api_uri = "https://field-service.example/";

        /// <summary>
        /// Handed to the base constructor as this pipe's prefix.
        /// </summary>
        private const string pipePrefix = "AE";

        public int appMajor { get; private set; }
        public int appMinor { get; private set; }

        public PipelineMobileAE(AuthMethods authMethod, ConnMethods connMethod, User user, int appMajor, int appMinor, string alternateApiAddress, string localAppDataDirectory) : base(authMethod, connMethod, DbConnInfo.Category.Mobile, MSALInterop.Auth.AppContext.Mobile, localAppDataDirectory, pipePrefix)
        {
            currentUser = user;
            this.appMajor = appMajor;
            this.appMinor = appMinor;

            AuthApi = api_uri;

            // Matches API_FetchUserDetailsFromTelbevexMaster below, which does nothing for this
            // pipe.
            UserDetailsAvailableViaThisPipe = false;

            // Null and empty strings both keep the built-in address; any other value replaces it.
            if (alternateApiAddress != null && alternateApiAddress.Length > 0)
            {
                AuthApi = alternateApiAddress;
            }

            EnableDebugConstants();
        }

        protected override async Task Step2_OpenPipeAndVersionCheck()
        {
            // Offline, no API client is needed, so only the local database is opened for the user.
            if (ConnMethod == ConnMethods.Offline)
            {
                // Open the pipeline.
                await SQLite_Init1_WithUser(currentUser);

                // Version Check: Nothing to check, we are offline.
            }
            else
            {
                await base.Step2_OpenPipeAndVersionCheck();
            }
        }

        protected override async Task API_CreateApiIfNull()
        {
            // Reuse the existing client; API_Refresh nulls it first to force a rebuild.
            if (api != null)
            {
                return;
            }

            // The API needs the JWT Bearer Token.
            ServiceClientCredentials credentails = new TokenCredentials(auth.authResult.AccessToken);

            if (credentails == null)
            {
                return;
            }

            // Timeout of ten minutes (0 hours, 10 minutes, 0 seconds); AuthApi serves as both the
            // HttpClient base address and the client address.
            HttpClient client = new HttpClient() { BaseAddress = new Uri(AuthApi), Timeout = new TimeSpan(0, 10, 0) };
            api = new MobileAEApiClient(AuthApi, client, credentails);
        }

        protected override async Task API_Refresh()
        {
            // We recreate the newer MobileAE API client with each call- so we can forget the existing API client and re-run the prep step.
            api = null;
            // Because api was just set to null, the early return is skipped and a client carrying
            // the latest access token is built.
            await API_CreateApiIfNull();
        }

        protected override async Task API_FetchUserDetailsFromTelbevexMaster()
        {
            // N/A
        }

        protected override async Task API_LoadRoot()
        {
            // N/A
        }
    }
}
