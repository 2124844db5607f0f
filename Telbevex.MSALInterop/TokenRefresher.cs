using System;
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace Telbevex.MSALInterop
{
    public static class TokenRefresher
    {
        private static readonly TimeSpan RefreshMargin = TimeSpan.FromMinutes(5);

        // True when a new token was acquired (the caller then re-creates its API client with it).
        public static async Task<bool> RefreshTokenIfNeeded(Auth auth)
        {
            // Refresh only when there is no token or fewer than five minutes remain. For example,
            // 4 minutes left triggers a silent refresh, and 10 minutes left returns false.
            if (auth.authResult != null && auth.authResult.ExpiresOn - DateTimeOffset.UtcNow > RefreshMargin)
                return false;
            try
            {
                return await auth.ConnectToAzure(true, auth.authResult?.Account?.Username);
            }
            catch (MsalException)
            {
                // A failed silent refresh reports no new token instead of throwing.
                return false;
            }
        }
    }
}
