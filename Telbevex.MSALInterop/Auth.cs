/*
 * Sign-in through MSAL against Azure AD B2C. The constructor builds one public client application,
 * and ConnectToAzure, ResetPassword and SignOut all go through it. A successful token call stores
 * the AuthenticationResult and decodes the access token's payload into UserFromClaims, and
 * ConnectToAzure reports success when that object is not null. SignOut clears both. When logging
 * is on, MSAL messages are appended to a log file in the user folder.
 */
using System;
using System.Buffers.Text;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Newtonsoft.Json.Linq;

namespace Telbevex.MSALInterop
{
    // Signs the user in through MSAL (Azure AD B2C) and reads who they are from the token's claims.
    public class Auth
    {
        public enum AppContext { NotSet, Mobile, MOBILE_TELBEVEX, mobileApp }

        public class UserFromClaims
        {
            public string oid { get; set; }
            public string iss { get; set; }
            public string display_name { get; set; }
            public string email_str { get; set; }
            public string family_name { get; set; }
            public string given_name { get; set; }
        }

        public AppContext appContext { get; private set; }
        public AuthenticationResult authResult { get; set; }
        public UserFromClaims userFromClaims { get; private set; }

        /// <summary>
        /// Folder for msal.log; when it is null or empty, no log is written.
        /// </summary>
        protected string userDir;
        protected bool loggingEnabled;
        /// <summary>
        /// Passed to MSAL as the parent activity or window for interactive prompts.
        /// </summary>
        protected object parentActivity;
        protected string clientId = AuthB2C.ClientId;
        protected string[] scopes = AuthB2C.Scopes;
        /// <summary>
        /// Built once in the constructor and shared by every sign-in, reset and sign-out call, so
        /// they all use the same token cache.
        /// </summary>
        protected IPublicClientApplication pca;

        public Auth(AppContext appContext, string userDir, bool loggingEnabled, object parentActivity)
        {
            this.appContext = appContext;
            this.userDir = userDir;
            this.loggingEnabled = loggingEnabled;
            this.parentActivity = parentActivity;
            CreatePCA(AuthB2C.RedirectUri);
        }

        /// <summary>
        /// Virtual so a subclass can build the client differently; the result must be stored in pca
        /// before any other call uses it.
        /// </summary>
        protected virtual void CreatePCA(string redirectUri)
        {
            var builder = PublicClientApplicationBuilder.Create(clientId).WithB2CAuthority(AuthB2C.Authority).WithRedirectUri(redirectUri);
            if (loggingEnabled)
                builder = builder.WithLogging(new LogCallback(CustomLoggingMethod), LogLevel.Info, enablePiiLogging: false, enableDefaultPlatformLogging: false);
            pca = builder.Build();
        }

        protected virtual async Task FetchInteractiveAuthResult(string previousSignInName)
        {
            // SelectAccount lets the user pick or change account; the previous sign-in name is
            // only a hint.
            authResult = await pca.AcquireTokenInteractive(scopes).WithLoginHint(previousSignInName)
                .WithB2CAuthority(AuthB2C.Authority).WithParentActivityOrWindow(parentActivity).WithPrompt(Prompt.SelectAccount).ExecuteAsync();
        }

        // Silent: the cached account of the previous sign-in (the first cached one when none is named); otherwise interactive.
        public async Task<bool> ConnectToAzure(bool isSilent, string previousSignInName)
        {
            if (isSilent)
            {
                var accounts = (await pca.GetAccountsAsync()).ToList();
                // The name matches case-insensitively. With no name given, the first cached
                // account is used. With a name that is not cached, the account is null and MSAL
                // throws instead of prompting, so the caller must fall back to interactive
                // sign-in.
                var account = accounts.FirstOrDefault(a => string.Equals(a.Username, previousSignInName, StringComparison.OrdinalIgnoreCase)) ?? (string.IsNullOrEmpty(previousSignInName) ? accounts.FirstOrDefault() : null);
                authResult = await pca.AcquireTokenSilent(scopes, account).ExecuteAsync();
            }
            else
                await FetchInteractiveAuthResult(previousSignInName);

            // Success rests on the claims being readable from the access token, not on a token
            // alone.
            userFromClaims = authResult == null ? null : ReadClaims(authResult.AccessToken);
            return userFromClaims != null;
        }

        public async Task ResetPassword()
        {
            // Runs the password-reset policy with the current user as hint and no account picker;
            // if the call throws, the previous result and claims stay.
            authResult = await pca.AcquireTokenInteractive(scopes).WithLoginHint(authResult?.Account?.Username).WithB2CAuthority(AuthB2C.AuthorityPasswordReset)
                .WithParentActivityOrWindow(parentActivity).WithPrompt(Prompt.NoPrompt).ExecuteAsync();
            userFromClaims = ReadClaims(authResult.AccessToken);
        }

        public async Task SignOut()
        {
            // The accounts are copied to a list first, so the removals do not run over the
            // collection being enumerated.
            foreach (var account in (await pca.GetAccountsAsync()).ToList())
                await pca.RemoveAsync(account);
            authResult = null;
            userFromClaims = null;
        }

        // The token is a JWT: its middle part is the base64url JSON of the claims.
        private static UserFromClaims ReadClaims(string jwt)
        {
            // A JWT is header.payload.signature; a null token or one with fewer than two parts
            // gives null.
            var parts = jwt?.Split('.');
            if (parts == null || parts.Length < 2)
                return null;
            // Base64Url decoding accepts the unpadded URL-safe form that JWTs use; a malformed
            // payload throws here instead of returning null.
            var claims = JObject.Parse(Encoding.UTF8.GetString(Base64Url.DecodeFromChars(parts[1])));
            // B2C puts addresses in an "emails" array, whose first entry wins; otherwise a single
            // "email" claim is used, and absent claims leave properties null.
            return new UserFromClaims
            {
                oid = (string)claims["oid"],
                iss = (string)claims["iss"],
                display_name = (string)claims["name"],
                email_str = (string)claims["emails"]?.FirstOrDefault() ?? (string)claims["email"],
                family_name = (string)claims["family_name"],
                given_name = (string)claims["given_name"],
            };
        }

        protected void CustomLoggingMethod(LogLevel level, string message, bool containsPii)
        {
            // Each line starts with local time in round-trip ISO 8601 form, then the level in
            // brackets.
            CustomLoggingWriteMessage($"{DateTime.Now:O} [{level}] {message}");
        }

        protected void CustomLoggingWriteMessage(string message)
        {
            // Nothing is written unless logging was enabled and a user folder was given; each
            // message becomes one line.
            if (loggingEnabled && !string.IsNullOrEmpty(userDir))
                File.AppendAllText(Path.Combine(userDir, "msal.log"), message + Environment.NewLine);
        }
    }
}
