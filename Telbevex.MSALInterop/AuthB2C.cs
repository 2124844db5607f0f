/*
 * Constants for the Azure AD B2C sign-in: tenant, host, client id, the two user-flow policies, the
 * redirect URI and scope, and the authorities built from them at compile time.
 */
namespace Telbevex.MSALInterop
{
    // The Azure AD B2C registration the mobile apps sign in through.
    public static class AuthB2C
    {
        public const string Tenant = "telbevex.onmicrosoft.com";
        public const string AzureADB2CHostname = "telbevex.b2clogin.com";
        public const string ClientId = "5d1f0c3e-7a42-4b8e-9f6d-2c7a1e0b9d41";
        public const string PolicySignUpSignIn = "B2C_1_signupsignin";
        public const string PolicyResetPassword = "B2C_1_passwordreset";
        /// <summary>
        /// A custom scheme made of "msal" plus the client id, ending in "://auth".
        /// </summary>
        public const string RedirectUri = "msal" + ClientId + "://auth";
        public static readonly string[] Scopes = { "https://" + Tenant + "/api/user_impersonation" };

        /// <summary>
        /// Each authority is this shared base plus a policy name, one for sign-up/sign-in and one
        /// for password reset.
        /// </summary>
        public const string AuthorityBase = "https://" + AzureADB2CHostname + "/tfp/" + Tenant + "/";
        public const string Authority = AuthorityBase + PolicySignUpSignIn;
        public const string AuthorityPasswordReset = AuthorityBase + PolicyResetPassword;
    }
}
