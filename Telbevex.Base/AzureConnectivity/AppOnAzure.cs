/*
 * Carries four application registration settings as public fields; the constructor takes the
 * client id before the tenant, which differs from the field order.
 */
namespace Telbevex.Base.AzureConnectivity
{
    public class AppOnAzure
    {
        public string? AADInstance;
        public string? Tenant;
        public string? ClientId;
        public string? RedirectUri;

        public AppOnAzure(string aADInstance, string clientId, string tenant, string redirectUri)
        {
            AADInstance = aADInstance;
            ClientId = clientId;
            Tenant = tenant;
            RedirectUri = redirectUri;
        }
    }
}
