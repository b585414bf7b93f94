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

        public static string baseUrl { get; private set; } = _url;

        /// <summary>
        /// This is fixed at type initialisation, and only this class can reassign it.
        /// </summary>
        public static string k { get; private set; } = _key;
    }
}
