/*
 * Resolves the base URL for web requests. An environment variable, read on each call, overrides
 * the built-in default.
 */
namespace ApplicationBase.WebCommunicator
{
    internal static class ContractEndPointAddresses
    {
        private const string DomainAddress = "https://www.quadetia.com";

        public static string GetEndPointAddressFromContract()
        {
            return System.Environment.GetEnvironmentVariable("QUADETIA_SERVICE_URL") ?? "https://www.quadetia.com/AppBackEndApi/ProductUserInteraction/v1/";
        }
    }
}
