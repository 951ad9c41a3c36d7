// Stand-in for the outside licence client license_library.standard: only the members that
// VB_license calls, talking to the licence server at the configured endpoint.
using System;

namespace license_library.standard
{
    /// <summary>
    /// Holds the endpoint and credentials that LicenseManager sends to the licence server.
    /// </summary>
    public static class Main
    {
        internal static string Endpoint;
        internal static string Cnpj;
        internal static string AccessKey;
        internal static Uri EndpointUri;

        public static void SetEndpoint(string endpoint)
        {
            Endpoint = endpoint;
        }

        public static void SetCNPJ(string cnpj)
        {
            Cnpj = cnpj;
        }

        public static void SetAccessKey(string accessKey)
        {
            AccessKey = accessKey;
        }

        /// <summary>
        /// Parses the endpoint; a missing or malformed one throws.
        /// </summary>
        public static void InitializeLibrary()
        {
            EndpointUri = new Uri(Endpoint, UriKind.Absolute);
        }
    }
}
