namespace LicenseControl.DI
{
    /// <summary>
    /// What the add-on tells about its environment; Init fills the database and SAP versions and
    /// the SLD link, and the SAP identifiers when they are missing.
    /// </summary>
    public class DadosDoAmbiente
    {
        public string ProductName { get; set; }
        public string LoggedUser { get; set; }
        public string AddOnVersion { get; set; }
        public string DataBase { get; set; }
        public string DataBaseVersion { get; set; }
        public string SapVersion { get; set; }
        public bool IsHana { get; set; }
        public string SLDLink { get; set; }
        public string HardwareKey { get; set; }
        public string InstallNumber { get; set; }
        public string SystemNumber { get; set; }

        public bool IdentificadoresDoSAPForamInformados()
        {
            return !string.IsNullOrWhiteSpace(HardwareKey)
                && !string.IsNullOrWhiteSpace(InstallNumber)
                && !string.IsNullOrWhiteSpace(SystemNumber);
        }
    }
}
