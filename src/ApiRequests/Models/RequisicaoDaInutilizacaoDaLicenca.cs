/*
 * The request posted to licencas/inutilizar; it carries only the licence's HashLicenseId, sent as
 * hash_license_id.
 */
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RequisicaoDaInutilizacaoDaLicenca : IRequisicaoDaLicenca, IComIdDaLicenca
    {
        public string HashLicenseId { get; set; }

        public object InSnakeCase()
        {
            return new { hash_license_id = HashLicenseId };
        }
    }
}
