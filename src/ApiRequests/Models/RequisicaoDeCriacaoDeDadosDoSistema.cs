/*
 * The environment data that SystemDatasRepository posts to sistemas/dados. InSnakeCase renames
 * each top-level field and converts each detail through that detail's own InSnakeCase, so the
 * nested objects reach the server in snake_case as well.
 */
using System.Collections.Generic;
using System.Linq;
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    /// <summary>
    /// The environment data of one installation: who and where it runs, and the details found in
    /// the company database.
    /// </summary>
    public class RequisicaoDeCriacaoDeDadosDoSistema : IRequisicaoDaLicenca
    {
        public string Produto { get; set; }
        public string HardwareKey { get; set; }
        public string VersaoDoAddon { get; set; }
        public string VersaoDoBanco { get; set; }
        public string VersaoDoSap { get; set; }
        public string Banco { get; set; }
        public string InstallId { get; set; }
        public string SystemId { get; set; }
        public string Usuario { get; set; }
        public List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema> Detalhes { get; set; }

        public object InSnakeCase()
        {
            return new
            {
                produto = Produto,
                hardware_key = HardwareKey,
                versao_do_addon = VersaoDoAddon,
                versao_do_banco = VersaoDoBanco,
                versao_do_sap = VersaoDoSap,
                banco = Banco,
                install_id = InstallId,
                system_id = SystemId,
                usuario = Usuario,
                detalhes = Detalhes.Select(x => x.InSnakeCase()).ToList()
            };
        }
    }
}
