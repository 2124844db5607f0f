/*
 * Android-side MSAL setup for sign-in against a B2C authority, plugged into the Auth base class by
 * overriding client creation and interactive token fetching.
 */
using Telbevex.MSALInterop;
using Android.App;
using Microsoft.Identity.Client;

namespace Telbevex.MobileMAUI;

public class MauiAuth : Auth
{

    public const string ios_key_chain = "com.example.fieldapp";



    public MauiAuth(AppContext appContext, string userDir, bool loggingEnabled, object parentActivity) : base(appContext, userDir, loggingEnabled, parentActivity)
    {
    }



    /// <summary>
    /// Builds the public client from clientId, the B2C authority, the keychain group and the given
    /// redirect URI. With logging on, it also sends Info-level MSAL logs, including personal data,
    /// to CustomLoggingMethod.
    /// </summary>
    protected override void CreatePCA(string RedirectUri)
    {
        if (this.loggingEnabled)
        {
            pca = PublicClientApplicationBuilder.Create(clientId).WithB2CAuthority(AuthB2C.Authority)
             .WithIosKeychainSecurityGroup(MauiAuth.ios_key_chain).WithLogging(new LogCallback(CustomLoggingMethod), LogLevel.Info, enablePiiLogging: true, enableDefaultPlatformLogging: true).WithRedirectUri(RedirectUri).Build();
            CustomLoggingWriteMessage("MSAL PublicClientApplication created " + Environment.NewLine);
        }
        else
        {
            pca = PublicClientApplicationBuilder.Create(clientId).WithB2CAuthority(AuthB2C.Authority)
            .WithIosKeychainSecurityGroup(MauiAuth.ios_key_chain).WithRedirectUri(RedirectUri).Build();
        }
    }


    protected async override System.Threading.Tasks.Task FetchInteractiveAuthResult(string previousSignInName)
    {
        // Opens an embedded web view with the previous sign-in name filled in and an account
        // picker, attached to parentActivity; the result is stored in authResult.
        this.authResult = await this.pca.AcquireTokenInteractive(this.scopes).WithUseEmbeddedWebView(true).WithLoginHint(previousSignInName)
               .WithB2CAuthority(AuthB2C.Authority).WithParentActivityOrWindow(this.parentActivity).WithPrompt(Prompt.SelectAccount)
               .ExecuteAsync(); 
    }
}
