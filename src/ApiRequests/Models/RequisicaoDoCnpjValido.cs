/*
 * The request posted to licencas/cnpj, which asks whether one CNPJ may be used under the licence
 * named by HashLicenseId.
 */
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RequisicaoDoCnpjValido : IRequisicaoDaLicenca, IComIdDaLicenca
    {
        public string HashLicenseId { get; set; }
        public string CNPJ { get; set; }

        public object InSnakeCase()
        {
            return new { hash_license_id = HashLicenseId, cnpj = CNPJ };
        }
    }
}
