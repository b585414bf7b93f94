using System.Collections.Generic;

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
            var campos = (Dictionary<string, object>)base.InSnakeCase();
            campos["cnpj"] = Cnpj;
            campos["cpf"] = Cpf;
            campos["pais"] = Pais;
            return campos;
        }
    }
}
