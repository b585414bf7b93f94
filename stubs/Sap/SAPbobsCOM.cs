// Stand-in for SAPbobsCOM, SAP Business One's DI API (COM interop): only the company object's
// licence and SLD server settings.
namespace SAPbobsCOM
{
    /// <summary>The DI API company the add-on is connected to.</summary>
    public class Company
    {
        public string LicenseServer { get; set; }

        public string SLDServer { get; set; }
    }
}
