/*
 * Carries the fields of a licence key request and maps them to the snake_case names the server
 * expects. InSnakeCase returns a mutable dictionary rather than an anonymous object, so a subclass
 * such as RequisicaoDoRegistroOnline can add its own fields before the request is posted.
 */
using System.Collections.Generic;
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RequisicaoDaChaveDaLicenca : IRequisicaoDaLicenca
    {
        public string Codigo { get; set; }
        public string SystemId { get; set; }
        public string InstallId { get; set; }
        public string TipoSistema { get; set; }
        public string HardwareKey { get; set; }
        public string VersaoDoAddon { get; set; }
        public string Banco { get; set; }
        public string VersaoDoBanco { get; set; }
        public string VersaoDoSap { get; set; }

        /// <summary>
        /// Overriders cast this result back to Dictionary&lt;string, object&gt;, so returning any
        /// other type breaks them at run time.
        /// </summary>
        public virtual object InSnakeCase()
        {
            return new Dictionary<string, object>
            {
                ["codigo"] = Codigo,
                ["system_id"] = SystemId,
                ["install_id"] = InstallId,
                ["tipo_sistema"] = TipoSistema,
                ["hardware_key"] = HardwareKey,
                ["versao_do_addon"] = VersaoDoAddon,
                ["banco"] = Banco,
                ["versao_do_banco"] = VersaoDoBanco,
                ["versao_do_sap"] = VersaoDoSap
            };
        }
    }
}
