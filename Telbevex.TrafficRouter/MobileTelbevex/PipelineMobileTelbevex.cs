/*
 * Signs a mobile app in to its back end, which it reaches either through an HTTP API or through a
 * local SQLite store. The constructor records the app version and the fixed API base address.
 * Sign-in runs on a thread-pool task and prepares SQLite first. A cloud sign-in then runs the base
 * sign-in and saves the user for offline use, while an offline sign-in restores the most recently
 * saved user. The step overrides send each stage to SQLite or to the base and API path according
 * to ConnMethod, and the API client is built lazily from the current access token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telbevex.TrafficRouter.Base;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.MSALInterop;
using Microsoft.Rest;
using Newtonsoft.Json;
using AppContext = Telbevex.MSALInterop.Auth.AppContext;
using AuthMethods = Telbevex.TrafficRouter.Base.PipelineBase.AuthMethods;
using ConnMethods = Telbevex.TrafficRouter.Base.PipelineBase.ConnMethods;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    public class PipelineMobileTelbevex : PipelineSQLite
    {
        private const string default_api_uri = "https://api-mobile.example/";
        private const string pipePrefix = "Telbevex";
        public MobileTelbevexApiClient api { get; set; }

        public int appMajor { get; private set; }
        public int appMinor { get; private set; }

        public PipelineMobileTelbevex(
            AuthMethods authMethod,
            ConnMethods connMethod,
            int appMajor, int appMinor,
            string localAppDataDirectory
        ) : base(authMethod, connMethod, Telbevex.Base.Objects.DbConnInfo.Category.MobileTelbevex, AppContext.MOBILE_TELBEVEX, localAppDataDirectory, pipePrefix)
        {
            this.appMajor = appMajor;
            this.appMinor = appMinor;

            // API_CreateApiIfNull later uses this value both as the HttpClient BaseAddress and as
            // the client URI.
            this.AuthApi = default_api_uri;
            this.UserDetailsAvailableViaThisPipe = true;

            this.MSALcache_dir = "";
            EnableDebugConstants();
        }

        protected override async Task Step4_FetchUserDetailsFromTelbevexMaster()
        {
            if (!UserDetailsAvailableViaThisPipe)
            {
                throw new InvalidOperationException("Account details are unavilable via this pipe.");
            }
            // With SQLite nothing is fetched here, so currentUser keeps whatever value it already
            // holds; any other ConnMethod besides API throws.
            switch (ConnMethod)
            {
                case ConnMethods.API:
                    await API_FetchUserDetailsFromTelbevexMaster();
                    break;
                case ConnMethods.SQLite:
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        protected override async Task Step3_LoadRoot()
        {
            if (ConnMethod == ConnMethods.SQLite)
            {
                await SQLite_LoadRoot();
            }
            else
            {
                await base.Step3_LoadRoot();
            }
        }

        protected override async Task Step2_OpenPipeAndVersionCheck()
        {
            if (ConnMethod == ConnMethods.SQLite)
            {
                // SQLite mode opens the local store with currentUser instead of running the base
                // version check, so currentUser must already be set when this step runs.
                await SQLite_Init1_WithUser(currentUser);
            }
            else
            {
                await base.Step2_OpenPipeAndVersionCheck();
            }
        }

        public override async Task Step1to4_SignIn(Auth auth)
        {
            // Task.Run moves the whole sign-in, including SQLite setup, off the calling thread;
            // awaiting it still passes any exception back to the caller.
            await Task.Run(() => Step1to4_SignIn_InBackground(auth));
        }

        private async Task Step1to4_SignIn_InBackground(Auth auth)
        {
            // The local store is initialized before branching because both branches use it: cloud
            // sign-in writes the user to it and offline sign-in reads from it.
            await SQLite_Init0();
            // Resetting the flag first means a failed cloud sign-in or a missing offline user
            // never leaves an earlier true value in place.
            IsSignedIn = false;
            switch (AuthMethod)
            {
                case AuthMethods.Cloud:
                    try
                    {
                        await base.Step1to4_SignIn(auth);
                        await SQLite_SaveAsMostRecentUserForOfflineAsync();
                    }
                    catch (Exception)
                    {
                        // Any failure in the cloud sign-in or in saving the user becomes this
                        // generic exception, and the original exception is not attached.
                        throw new Exception("Error during cloud sign-in.");
                    }
                    break;
                case AuthMethods.Offline:
                    // Offline sign-in succeeds only when SQLite returns a most recent user;
                    // otherwise IsSignedIn stays false and no exception is thrown.
                    currentUser = await SQLite_GetMostRecentUserAsync();
                    if (currentUser == null)
                    {
                        IsSignedIn = false;
                    }
                    else
                    {
                        IsSignedIn = true;
                    }
                    break;
                default:
                    throw new InvalidOperationException("Connection method unsupported for this operation.");
            }
        }

        protected override async Task API_CreateApiIfNull()
        {
            // The client is built once and reused; API_Refresh clears it to force a rebuild.
            if (this.api != null) { return; }
            // This reads auth.authResult, so a cloud authentication must already have produced a
            // token.
            var myCredentials = new TokenCredentials(auth.authResult.AccessToken);
            // Create the API client.
            // Had to use TokenCredential (deprecated?) because known-working ServiceClientCredentials did not work (Unauthorized).
            if (myCredentials == null) { return; }
            var uri = AuthApi;
            var httpClient = new System.Net.Http.HttpClient()
            {
                BaseAddress = new Uri(uri),
                Timeout = new TimeSpan(0, 10, 0) // Increased HttpClient timeout to 10 minutes.
            };
            api = new MobileTelbevexApiClient(uri, httpClient, myCredentials, false, ""); // "" -> subscriptionKey
        }

        protected override async Task API_FetchUserDetailsFromTelbevexMaster()
        {
            // Passes the signed-in token's claims to the service, converts the returned user with
            // A2B_Obj.Go and stores it as currentUser; api must already have been created.
            currentUser = A2B_Obj.Go(await api.AuthenticatedUser_GETAsync(
                auth.userFromClaims.oid,
                auth.userFromClaims.iss,
                auth.userFromClaims.display_name,
                auth.userFromClaims.email_str,
                auth.userFromClaims.family_name,
                auth.userFromClaims.given_name));
        }

        protected override async Task API_LoadRoot()
        {
        }

        protected override async Task API_Refresh()
        {
            // Clearing api first is what stops API_CreateApiIfNull from returning early, so a new
            // client is built with the current access token.
            api = null;
            await API_CreateApiIfNull();
        }
    }
}
