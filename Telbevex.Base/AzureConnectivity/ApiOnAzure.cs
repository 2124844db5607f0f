/*
 * Pairs an API's base address with its resource identifier; the constructor sets both public
 * fields.
 */
namespace Telbevex.Base.AzureConnectivity
{
    public class ApiOnAzure
    {
        public string? BaseAddress;
        public string? ResourceId;

        public ApiOnAzure(string baseAddress, string resourceId)
        {
            BaseAddress = baseAddress;
            ResourceId = resourceId;
        }
    }
}
