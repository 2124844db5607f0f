/*
 * Performs the Azure B2C sign-in and sign-out for PipelineAPI through the MSALInterop Auth object
 * held in auth. MSAL_SignIn first tries a silent sign-in. If IsSignedIn is still false and
 * MSALsilentOnly is not set, it retries interactively. Exceptions from either attempt are
 * swallowed, so the outcome is read from IsSignedIn and Step1Log. The inner attempt sets
 * IsSignedIn from the ConnectToAzure result and reacts to some MSAL error codes by signing out or
 * starting a password reset.
 */
using Telbevex.MSALInterop;
using Microsoft.Identity.Client;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using TelbevexGlobal = global::Telbevex.TrafficRouter.Base;

namespace Telbevex.TrafficRouter.Base
{
    public abstract partial class PipelineAPI : PipelineBase
    {
        public MSALInterop.Auth.AppContext MSALAppContext { get; set; }
        /// <summary>
        /// Only written into Step1Log here.
        /// </summary>
        public string MSALcache_dir { get; set; }
        /// <summary>
        /// Passed to ConnectToAzure on each attempt.
        /// </summary>
        public string MSALpreviousSignInName { get; set; }
        /// <summary>
        /// When true, the interactive retry is skipped, so a failed silent attempt leaves
        /// IsSignedIn false.
        /// </summary>
        public bool MSALsilentOnly { get; set; }


        // Was only public to support web UI-related pivot-tree debugging
        public MSALInterop.Auth auth { get; set; }

        private async Task MSAL_SignIn()
        {
            if (MSALAppContext == MSALInterop.Auth.AppContext.NotSet)
            {
                string error = "Application context has not been set, unable to sign-in.";
                this.Step1Log += Environment.NewLine + error;
                throw new InvalidOperationException(error);
            }

            try
            {
                // Any exception is dropped here, since the inner method already logs failures and
                // sets IsSignedIn.
                await MSAL_SignIn(true);
            }
            catch(Exception e)
            {
                
            }

            //If we cannot sign in using the cache, then maybe it is not provisioned well.  TO REFRESH, try again using interactive.
            if (!IsSignedIn && !MSALsilentOnly)
            {
                try
                {
                    await MSAL_SignIn(false);
                }
                catch (Exception e) 
                { 
                
                }
            }

        }

        private async Task MSAL_SignIn(bool isSilent)
        {
            bool result;
            try
            {
                this.Step1Log += Environment.NewLine + MSALcache_dir + $"Silent={isSilent}";

                this.Step1Log += Environment.NewLine + "Connecting to Azure B2C";

                    // A null auth throws here and is caught as a general Exception, which leaves
                    // IsSignedIn false.
                    result = await this.auth.ConnectToAzure(isSilent, MSALpreviousSignInName);

                this.Step1Log += Environment.NewLine + $"Connected to Azure B2C ({result})";


                // When claims are present, a missing email rejects the sign-in: the session is
                // signed out and IsSignedIn is forced false before returning early, skipping the
                // final assignment from result.
                if (this.auth.userFromClaims != null)
                {
                    if (this.auth.userFromClaims.email_str == null)
                    {
                        this.Step1Log += Environment.NewLine + "Error, Invalid Claim: (email_str was null)";
                        await this.SignOut();
                        IsSignedIn = false;
                        return;
                    }

                    this.Step1Log += Environment.NewLine + "Claim: (" + this.auth.userFromClaims.email_str + ")";
                }
                IsSignedIn = true;
            }
            catch (MsalException msalex)
            {
                result = false;
                this.Step1Log += Environment.NewLine + "MsalException: " + msalex.Message;
                // Error codes are matched as text inside the message: one code signs out, the
                // other starts a password reset through auth.
                if (msalex.Message.Contains("AADB2C90080"))
                {
                    await SignOut();
                }
                else if (msalex.Message.Contains("AADB2C90118"))
                {

                    await this.auth.ResetPassword();

                }
                else if (msalex.ErrorCode != "authentication_canceled")
                {
                    var msg = msalex.Message;
                    if (msalex.InnerException != null)
                    {
                        msg += "Inner Exception : " + msalex.InnerException.Message;
                    }
                }


            }
            catch (Exception ex)
            {
                result = false;
                this.Step1Log += Environment.NewLine + "Exception: " + ex.Message;
            }


            // IsSignedIn ends equal to result, which is false after any caught exception, so the
            // earlier true stands only when ConnectToAzure returned true.
            IsSignedIn = result;
        }

        private async Task MSAL_SignOut()
        {
            if (auth != null)
            {
                await auth.SignOut();
            }

            // Drops the current user along with the provider session.
            if (currentUser != null)
            {
                currentUser = null;
            }


        }
    }
}
