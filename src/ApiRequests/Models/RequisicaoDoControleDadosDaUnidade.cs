/*
 * The request posted to licencas/unidade; it sends only the licence id, and its answer is
 * RetornoDoControleDadosDaUnidade.
 */
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RequisicaoDoControleDadosDaUnidade : IRequisicaoDaLicenca, IComIdDaLicenca
    {
        public string HashLicenseId { get; set; }

        public object InSnakeCase()
        {
            return new { hash_license_id = HashLicenseId };
        }
    }
}
