/*
 * Restores the device settings kept in SecureStorage into App, then signs in and opens team
 * selection. The pipeline is built to match the travel mode flag: offline auth and connection when
 * it is on, cloud auth over the API when it is off. After sign-in it opens the user's local SQLite
 * database and stores the signed-in email for the next start. Any failure along the way, including
 * a sign-in that ends without a user, lands in the catch. The catch hands the error to the page's
 * exception handler, and no navigation happens.
 */
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.TrafficRouter.MobileTelbevex;
using static Telbevex.TrafficRouter.Base.PipelineBase;

namespace Telbevex.MobileMAUI.Pages.OpeningPages;

/// <summary>
/// Signs in to the master server (or, in travel mode, offline as the most recent user) and opens team selection.
/// </summary>
public class SplashPage_VM : BasePage_VM, IQueryAttributable
{
    public SplashPage_VM() : base(false)
    {
        Title = "Signing in";
    }

    /// <summary>
    /// Shell calls this when the page is navigated to with query attributes, so each such
    /// navigation starts a new sign-in; SignIn catches its own exceptions.
    /// </summary>
    public async void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        await SignIn();
    }

    public async Task SignIn()
    {
        ResetOnMainThread();
        Update_Busy_Status(true, "Signing in...");
        try
        {
            var app = (App)Application.Current;
            // The flags are stored as "1" or "0" by the popups; a missing key reads as null, which
            // is not "1", so the flag is false on a fresh device.
            app.IsTravelModeEnabled = await SecureStorage.GetAsync(Module1.SecureStorage_TravelMode) == "1";
            app.ShowCompletedActivities = await SecureStorage.GetAsync(Module1.SecureStorage_ShowCompletedActivities) == "1";
            // The theme is stored as the enum name (CurrentAppTheme_VM writes theme.ToString()); a
            // missing or unparsable value fails TryParse and leaves UserAppTheme unchanged.
            if (Enum.TryParse(await SecureStorage.GetAsync(Module1.SecureStorage_CurrentAppTheme), out AppTheme theme))
                app.UserAppTheme = theme;

            var pipe = app.IsTravelModeEnabled
                ? new PipelineMobileTelbevex(AuthMethods.Offline, ConnMethods.Offline, AppInfo.Version.Major, AppInfo.Version.Minor, FileSystem.AppDataDirectory)
                : new PipelineMobileTelbevex(AuthMethods.Cloud, ConnMethods.API, AppInfo.Version.Major, AppInfo.Version.Minor, FileSystem.AppDataDirectory);
            var apiValue = await SecureStorage.GetAsync(Module1.SecureStorage_ApiValue);
            // A blank or missing stored value keeps whatever AuthApi the pipeline already has.
            if (!string.IsNullOrWhiteSpace(apiValue))
                pipe.AuthApi = apiValue;
            pipe.MSALpreviousSignInName = await SecureStorage.GetAsync(Module1.SecureStorage_MSALpreviousSignInName);

            app.pipeTelbevex = pipe; // also the way to send a failed sign-in to support
            var auth = new MauiAuth(MSALInterop.Auth.AppContext.mobileApp, FileSystem.AppDataDirectory, false, Platform.CurrentActivity);
            await pipe.Step1to4_SignIn(auth);
            // Step1to4_SignIn can return without a signed-in user; throwing here sends that case
            // through the same catch, with a message matching the mode.
            if (!pipe.IsSignedIn)
                throw new Exception(app.IsTravelModeEnabled ? "No user has signed in on this device yet; sign in online first." : "Sign-in did not complete.");
            // Must follow the IsSignedIn check, because it opens the database of pipe.currentUser.
            await pipe.SQLite_Init1_WithUser(pipe.currentUser); // the user's local database (team list copy, travel mode syncs)
            pipe.LocalDbEnabled = app.IsTravelModeEnabled; // in travel mode the team list comes from it
            // When claims are present, the email goes both onto the pipeline and into storage, and
            // the next SignIn reads it back into MSALpreviousSignInName.
            if (auth.userFromClaims != null)
                await SecureStorage.SetAsync(Module1.SecureStorage_MSALpreviousSignInName, pipe.MSALpreviousSignInName = auth.userFromClaims.email_str);

            Update_Busy_Status(false);
            await Navigate.TeamSelection();
        }
        catch (Exception ex)
        {
            await UnhandledPageExceptionEncountered_X(ex);
        }
    }
}
