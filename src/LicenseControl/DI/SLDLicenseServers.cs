namespace LicenseControl.DI
{
    /// <summary>
    /// A row of the SLD's LicenseServers table.
    /// </summary>
    public class SLDLicenseServers
    {
        public string AccessUrl { get; set; }
        public string Name { get; set; }
        public int Port { get; set; }
    }
}
