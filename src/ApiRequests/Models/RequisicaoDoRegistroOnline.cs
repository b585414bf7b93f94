namespace LicenseControlLib.ApiRequests.Models
{
    /// <summary>
    /// The key request of a new installation, with the fiscal id and country it registers under.
    /// </summary>
    public class RequisicaoDoRegistroOnline : RequisicaoDaChaveDaLicenca
    {
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Pais { get; set; }

        public override object InSnakeCase()
        {
            return new
            {
                codigo = Codigo,
                system_id = SystemId,
                install_id = InstallId,
                tipo_sistema = TipoSistema,
                hardware_key = HardwareKey,
                versao_do_addon = VersaoDoAddon,
                banco = Banco,
                versao_do_banco = VersaoDoBanco,
                versao_do_sap = VersaoDoSap,
                cnpj = Cnpj,
                cpf = Cpf,
                pais = Pais
            };
        }
    }
}
