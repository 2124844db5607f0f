// Stands in for Microsoft.Identity.Client's public client application (the Azure AD B2C sign-in service can't be
// reached here). Signing in takes the account named by the login hint, or else by the environment variable
// TELBEVEX_SIGNIN_ACCOUNT, and hands back an unsigned JWT carrying that account's claims. Signed-in accounts are
// kept in memory for the process (as the device's token cache would be), so a silent acquire finds them. The
// interactive sign-in takes a moment, as the person picking the account on the sign-in page would.
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Microsoft.Identity.Client
{
    /// <summary>
    /// PublicClientApplicationBuilder sets up one PublicClientApplication, and all instances share
    /// a single static account list. The interactive builder records the login hint and authority,
    /// then calls SignIn, and the silent builder calls SignInSilently. Both paths end in
    /// IssueToken, which derives the name claims and an MD5-based oid from the username and sets
    /// expiry one hour ahead.
    /// </summary>
    public delegate void LogCallback(LogLevel level, string message, bool containsPii);

    public enum LogLevel { Error, Warning, Info, Verbose }

    public enum Prompt { SelectAccount, NoPrompt }

    public interface IAccount
    {
        string Username { get; }
    }

    public interface IPublicClientApplication
    {
        AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes);
        AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account);
        Task<IEnumerable<IAccount>> GetAccountsAsync();
        Task RemoveAsync(IAccount account);
    }

    public class PublicClientApplicationBuilder
    {
        private readonly PublicClientApplication application = new PublicClientApplication();

        public static PublicClientApplicationBuilder Create(string clientId)
        {
            var builder = new PublicClientApplicationBuilder();
            builder.application.ClientId = clientId;
            return builder;
        }

        public PublicClientApplicationBuilder WithB2CAuthority(string authorityUri) { application.Authority = authorityUri; return this; }
        /// <summary>
        /// The keychain group and redirect URI are ignored in this stub, unlike MSAL, which uses
        /// the redirect URI to receive the sign-in response.
        /// </summary>
        public PublicClientApplicationBuilder WithIosKeychainSecurityGroup(string keychainSecurityGroup) => this;
        public PublicClientApplicationBuilder WithRedirectUri(string redirectUri) => this;

        /// <summary>
        /// The stub ignores enablePiiLogging and enableDefaultPlatformLogging, and it always passes
        /// containsPii as false to the callback.
        /// </summary>
        public PublicClientApplicationBuilder WithLogging(LogCallback loggingCallback, LogLevel? logLevel = null, bool? enablePiiLogging = null, bool enableDefaultPlatformLogging = false)
        {
            application.LogCallback = loggingCallback;
            application.LogLevel = logLevel ?? LogLevel.Info;
            return this;
        }

        public IPublicClientApplication Build() => application;
    }

    internal class PublicClientApplication : IPublicClientApplication
    {
        private static readonly List<IAccount> signedInAccounts = new List<IAccount>();
        internal string ClientId;
        internal string Authority;
        internal LogCallback LogCallback;
        internal LogLevel LogLevel;

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes) => new AcquireTokenInteractiveParameterBuilder(this);

        public AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account) => new AcquireTokenSilentParameterBuilder(this, account);

        public Task<IEnumerable<IAccount>> GetAccountsAsync()
        {
            lock (signedInAccounts) return Task.FromResult<IEnumerable<IAccount>>(signedInAccounts.ToList());
        }

        public Task RemoveAsync(IAccount account)
        {
            lock (signedInAccounts) signedInAccounts.RemoveAll(a => a.Username == account?.Username);
            Log(LogLevel.Info, $"Account removed: {account?.Username}");
            return Task.CompletedTask;
        }

        internal AuthenticationResult SignIn(string loginHint, string authority)
        {
            string username = !string.IsNullOrWhiteSpace(loginHint) ? loginHint
                : Environment.GetEnvironmentVariable("TELBEVEX_SIGNIN_ACCOUNT") ?? "field.user@telbevex.test";
            var account = new Account(username);
            lock (signedInAccounts)
            {
                signedInAccounts.RemoveAll(a => a.Username == username);
                signedInAccounts.Add(account);
            }
            Log(LogLevel.Info, $"Signed in: {username}");
            return IssueToken(account, authority ?? Authority);
        }

        internal AuthenticationResult SignInSilently(IAccount account)
        {
            IAccount known;
            lock (signedInAccounts) known = signedInAccounts.FirstOrDefault(a => a.Username == account?.Username);
            if (known == null)
                throw new MsalUiRequiredException("user_null", "No account or login hint was passed to the AcquireTokenSilent call.");
            Log(LogLevel.Info, $"Token acquired silently: {known.Username}");
            return IssueToken(known, Authority);
        }

        private static AuthenticationResult IssueToken(IAccount account, string authority)
        {
            string[] nameParts = account.Username.Split('@')[0].Split(new[] { '.', '_' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)).ToArray();
            string givenName = nameParts.FirstOrDefault() ?? "";
            string familyName = string.Join(" ", nameParts.Skip(1));
            var expiresOn = DateTimeOffset.UtcNow.AddHours(1);
            var claims = new Dictionary<string, object>
            {
                ["oid"] = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(account.Username.ToLowerInvariant()))).ToString(),
                ["iss"] = authority,
                ["name"] = (givenName + " " + familyName).Trim(),
                ["given_name"] = givenName,
                ["family_name"] = familyName,
                ["emails"] = new[] { account.Username },
                ["exp"] = expiresOn.ToUnixTimeSeconds(),
            };
            string token = Encode(new Dictionary<string, object> { ["alg"] = "none", ["typ"] = "JWT" }) + "." + Encode(claims) + ".";
            return new AuthenticationResult(token, expiresOn, account);
        }

        private static string Encode(object value) => Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(value));

        private void Log(LogLevel level, string message)
        {
            if (LogCallback != null && level <= LogLevel)
                LogCallback(level, message, false);
        }

        private class Account : IAccount
        {
            public Account(string username) { Username = username; }
            public string Username { get; }
        }
    }

    public class AcquireTokenInteractiveParameterBuilder
    {
        private readonly PublicClientApplication application;
        private string loginHint;
        private string authority;

        internal AcquireTokenInteractiveParameterBuilder(PublicClientApplication application) { this.application = application; }

        public AcquireTokenInteractiveParameterBuilder WithUseEmbeddedWebView(bool useEmbeddedWebView) => this;
        public AcquireTokenInteractiveParameterBuilder WithLoginHint(string loginHint) { this.loginHint = loginHint; return this; }
        public AcquireTokenInteractiveParameterBuilder WithB2CAuthority(string authorityUri) { authority = authorityUri; return this; }
        public AcquireTokenInteractiveParameterBuilder WithParentActivityOrWindow(object parent) => this;
        /// <summary>
        /// The embedded web view, parent window and prompt settings are ignored here, unlike MSAL,
        /// where SelectAccount makes the user pick an account.
        /// </summary>
        public AcquireTokenInteractiveParameterBuilder WithPrompt(Prompt prompt) => this;

        public async Task<AuthenticationResult> ExecuteAsync()
        {
            await Task.Delay(500);
            return application.SignIn(loginHint, authority);
        }
    }

    public class AcquireTokenSilentParameterBuilder
    {
        private readonly PublicClientApplication application;
        private readonly IAccount account;

        internal AcquireTokenSilentParameterBuilder(PublicClientApplication application, IAccount account) { this.application = application; this.account = account; }

        /// <summary>
        /// Each silent call mints a new token with a fresh hour of expiry, whereas MSAL returns its
        /// cached token while that token is still valid.
        /// </summary>
        public Task<AuthenticationResult> ExecuteAsync() => Task.Run(() => application.SignInSilently(account));
    }

    public class AuthenticationResult
    {
        public AuthenticationResult(string accessToken, DateTimeOffset expiresOn, IAccount account)
        {
            AccessToken = accessToken;
            ExpiresOn = expiresOn;
            Account = account;
        }

        public string AccessToken { get; }
        public DateTimeOffset ExpiresOn { get; }
        public IAccount Account { get; }
    }

    public class MsalException : Exception
    {
        public MsalException(string errorCode, string errorMessage) : base(errorMessage) { ErrorCode = errorCode; }
        public string ErrorCode { get; }
    }

    public class MsalUiRequiredException : MsalException
    {
        public MsalUiRequiredException(string errorCode, string errorMessage) : base(errorCode, errorMessage) { }
    }

    // Android hands the result of the sign-in activity back to MSAL (MainActivity.OnActivityResult); the stand-in's
    // interactive sign-in completes at once, so there is nothing to continue.
    public static class AuthenticationContinuationHelper
    {
        public static void SetAuthenticationContinuationEventArgs(int requestCode, object resultCode, object data) { }
    }
}
