/*
 * Internal contract for request types that carry a license id hash.
 */
namespace LicenseControlLib.ApiRequests.Interfaces
{
    internal interface IComIdDaLicenca
    {
        string HashLicenseId { get; set; }
    }
}
