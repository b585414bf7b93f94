using System.Configuration;

namespace LicenseControlLib.ApiRequests
{
    public static class ApiConfigurations
    {
        /// <summary>
        /// This is the HTTP header name that carries the access key.
        /// </summary>
        public static string n = "X-Redmine-API-Key";

        private static string _url = "https://redmine.example";
        private static string _key = "YOUR_REDMINE_API_KEY";

        /// <summary>
        /// The add-on's appSettings key LicenseServerUrl, when set, points at another server.
        /// </summary>
        public static string baseUrl { get; private set; } = ConfigurationManager.AppSettings["LicenseServerUrl"] ?? _url;

        /// <summary>
        /// This is fixed at type initialisation, and only this class can reassign it.
        /// </summary>
        public static string k { get; private set; } = _key;
    }
}
