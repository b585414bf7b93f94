namespace LicenseControlLib.ApiRequests.Models
{
    /// <summary>
    /// A licence key and the id of the licence on the server, as the key request and the online
    /// registration return them.
    /// </summary>
    public class RetornoDaChaveDaLicenca : RetornoDaLicenca
    {
        public string licenca;
        public string hash_license_id;

        public string Licenca
        {
            get => licenca;
            set => licenca = value;
        }

        public string HashLicenseId
        {
            get => hash_license_id;
            set => hash_license_id = value;
        }
    }
}
