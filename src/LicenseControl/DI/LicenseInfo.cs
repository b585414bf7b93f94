using System;
using System.Collections.Generic;

namespace LicenseControl.DI
{
    /// <summary>
    /// The licence as carried inside a licence key: the system it belongs to, its type and expiry,
    /// its modules and the users linked to it.
    /// </summary>
    public class LicenseInfo
    {
        public string ProductName { get; set; }
        public string HardwareKey { get; set; }
        public string SystemNumber { get; set; }
        public string InstallNumber { get; set; }
        public LicenceTypeEnum LicenceType { get; set; }
        public DateTime DateExpiration { get; set; }
        public List<LicenseModule> Modules { get; set; } = new List<LicenseModule>();
        public string HashLicenseId { get; set; }
        public List<string> LinkedUsers { get; set; } = new List<string>();
        public bool ValidaUsuario { get; set; }
    }

    /// <summary>
    /// A module of the product with its own licence type and expiry.
    /// </summary>
    public class LicenseModule
    {
        public string ProductName { get; set; }
        public LicenceTypeEnum LicenceType { get; set; }
        public DateTime DateExpiration { get; set; }
    }
}
