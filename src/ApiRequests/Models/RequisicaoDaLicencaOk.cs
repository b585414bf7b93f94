/*
 * The request posted to licencas/ok, whose answer is RetornoDaLicencaOk. Besides the licence id it
 * sends the user count, the list of CNPJs and the BuscarDiasParaExpirar flag, each under its
 * snake_case name.
 */
using System.Collections.Generic;
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RequisicaoDaLicencaOk : IRequisicaoDaLicenca, IComIdDaLicenca
    {
        public string HashLicenseId { get; set; }
        public bool BuscarDiasParaExpirar { get; set; }
        public int QuantidadeDeUsuarios { get; set; }
        public List<string> Cnpjs { get; set; }

        public object InSnakeCase()
        {
            return new
            {
                hash_license_id = HashLicenseId,
                buscar_dias_para_expirar = BuscarDiasParaExpirar,
                quantidade_de_usuarios = QuantidadeDeUsuarios,
                cnpjs = Cnpjs
            };
        }
    }
}
