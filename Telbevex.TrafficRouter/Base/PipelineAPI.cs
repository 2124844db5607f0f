/*
 * Runs the API-connection steps of the pipeline. Each step override checks that ConnMethod is API,
 * appends progress to Step1Log and calls an abstract API_ hook that a subclass supplies; any other
 * connection method throws InvalidOperationException. Step1to4_SignIn stores the Auth object and
 * runs the MSAL sign-in from the partial class. Only when that sets IsSignedIn does it go on to
 * step 2, and to step 4 if UserDetailsAvailableViaThisPipe; step 3 is not called from here. Both
 * RefreshTokenIfNeeded overloads ask TokenRefresher to refresh the token held by auth, then
 * refresh or recreate the API reference.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using TrafficRouter = Telbevex.TrafficRouter.Base;

namespace Telbevex.TrafficRouter.Base
{
    public abstract partial class PipelineAPI : PipelineBase
    {
        public string AuthApi { get; set; }
        public string AuthApiCaption { get; set; }
        public bool IsAdditionalLoggingEnabled { get; set; } = false;

        /// <summary>
        /// Called by step 2, and by both RefreshTokenIfNeeded overloads when TokenRefresher returns
        /// false.
        /// </summary>
        protected abstract Task API_CreateApiIfNull();

        /// <summary>
        /// Called by RefreshTokenIfNeeded only when TokenRefresher returns true.
        /// </summary>
        protected abstract Task API_Refresh();

        protected abstract Task API_FetchUserDetailsFromTelbevexMaster();

        protected abstract Task API_LoadRoot();
        
        /// <summary>
        /// The app context is set here because MSAL_SignIn throws while it is still NotSet.
        /// </summary>
        public PipelineAPI(AuthMethods authMethod, ConnMethods connMethod, Telbevex.Base.Objects.DbConnInfo.Category dataSourceCategory, Telbevex.MSALInterop.Auth.AppContext appContext) : base(authMethod, connMethod, dataSourceCategory)
        {
            this.MSALAppContext = appContext;
        }

        protected override async Task Step4_FetchUserDetailsFromTelbevexMaster()
        {
            if (ConnMethod == ConnMethods.API)
            {
                Step1Log += Environment.NewLine + "API verifying user.";
                await API_FetchUserDetailsFromTelbevexMaster();
                Step1Log += Environment.NewLine + "API user verified successfully.";
            }
            else
                throw new InvalidOperationException("Connection method unsupported for this operation.");
        }

        protected override async Task Step3_LoadRoot()
        {
            if (ConnMethod == ConnMethods.API)
                await API_LoadRoot();
            else
                throw new InvalidOperationException("Connection method unsupported for this operation.");
        }

        protected override async Task Step2_OpenPipeAndVersionCheck()
        {
            if (ConnMethod == ConnMethods.API)
            {
                Step1Log += Environment.NewLine + $"Checking reference to API, creating if necessary.";
                await API_CreateApiIfNull();
                Step1Log += Environment.NewLine + "API reference check completed successfully.";
            }
            else
                throw new InvalidOperationException("Connection method unsupported for this operation.");
        }

        /// <summary>
        /// Does nothing unless the auth method is AzureB2CWithMSAL and auth has been stored by
        /// Step1to4_SignIn.
        /// </summary>
        public async Task RefreshTokenIfNeeded()
        {
            if (AuthMethod == AuthMethods.AzureB2CWithMSAL)
            {
                if (auth == null)
                    return;

                //----------------------------------------------------------
                //Toke refresh section (and API reinit if token was changed)
                bool tokenRefreshSuccess = await global::Telbevex.MSALInterop.TokenRefresher.RefreshTokenIfNeeded(auth);
                //Re-created API because likely the token was changed.

                if (tokenRefreshSuccess)
                    await API_Refresh();
                else
                    await API_CreateApiIfNull();

           
            }

        }
        /// <summary>
        /// Follows the same flow as the parameterless overload, but stamps callinfo before and
        /// after each stage. It returns the instance it was given, which is unchanged when the
        /// method is not MSAL or auth is null.
        /// </summary>
        public async Task<Telbevex.Base.TrafficRouterCallInfo> RefreshTokenIfNeeded(Telbevex.Base.TrafficRouterCallInfo callinfo)
        {
            if (AuthMethod == AuthMethods.AzureB2CWithMSAL)
            {
                if (auth == null)
                    return callinfo;

                //----------------------------------------------------------
                //Toke refresh section (and API reinit if token was changed)
                callinfo.SetBaselineTimestamp("Refreshing auth token...");
                bool tokenRefreshSuccess = await global::Telbevex.MSALInterop.TokenRefresher.RefreshTokenIfNeeded(auth);
                callinfo.AddTimestamp($"Auth token refreshed, refreshed = {tokenRefreshSuccess}.");

                //Re-created API because likely the token was changed.

                if (tokenRefreshSuccess)
                {
                    await API_Refresh();
                    callinfo.AddTimestamp("API connection was refreshed.");
                }
                else
                {
                    await API_CreateApiIfNull();
                    callinfo.AddTimestamp("API connection checked/created.");
                }



            }
            return callinfo;

        }

        /// <summary>
        /// IsSignedIn and Step1Log are reset first, so the log holds only this attempt and a failed
        /// MSAL sign-in skips steps 2 and 4. Auth is stored before the method check, so a rejected
        /// method still leaves it set.
        /// </summary>
        public override async Task Step1to4_SignIn(Telbevex.MSALInterop.Auth auth)
        {
            IsSignedIn = false;
            Step1Log = $"Sign In - Begin ({AuthMethod})";
            this.auth = auth;
            if (AuthMethod == AuthMethods.AzureB2CWithMSAL)
            {
                await MSAL_SignIn();

                if (IsSignedIn)
                {
                    Step1Log += Environment.NewLine + "Moving to step 2";
                    await Step2_OpenPipeAndVersionCheck();
                    if (UserDetailsAvailableViaThisPipe)
                    {
                        Step1Log += Environment.NewLine + "Moving to step 4";
                        await Step4_FetchUserDetailsFromTelbevexMaster();
                    }
                }
            }
            else
                throw new InvalidOperationException("Connection method unsupported for this operation.");
        }

        /// <summary>
        /// IsSignedIn is cleared for every auth method, but only the MSAL method signs out of the
        /// provider and drops currentUser.
        /// </summary>
        public override async Task SignOut()
        {
            IsSignedIn = false;
            if (AuthMethod == AuthMethods.AzureB2CWithMSAL)
                await MSAL_SignOut();
        }
    }
}
