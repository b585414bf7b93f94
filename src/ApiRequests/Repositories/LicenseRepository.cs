/*
 * Maps each licence operation to its endpoint under licencas and returns the typed reply from
 * RepositorioBase.Post. A refusal, an HTTP failure or an unreadable body arrives as an exception
 * from Post and never as a return value. The void methods therefore succeed just by returning, and
 * they discard the reply.
 */
using LicenseControlLib.ApiRequests.Models;

namespace LicenseControlLib.ApiRequests.Repositories
{
    public class LicenseRepository : RepositorioBase
    {
        public RetornoDaChaveDaLicenca ChaveDaLicenca(RequisicaoDaChaveDaLicenca requisicao)
        {
            return Post<RetornoDaChaveDaLicenca>("licencas/chave", requisicao);
        }

        public RetornoDaLicencaOk LicencaOk(RequisicaoDaLicencaOk requisicao)
        {
            return Post<RetornoDaLicencaOk>("licencas/ok", requisicao);
        }

        public RetornoDosUsuariosDaLicenca GetLinkedUsersFromLicense(RequisicaoDosUsuariosDaLicenca requisicao)
        {
            return Post<RetornoDosUsuariosDaLicenca>("licencas/usuarios", requisicao);
        }

        /// <summary>
        /// Returning means the CNPJ is accepted; a refusal comes as an exception.
        /// </summary>
        public void CNPJValido(RequisicaoDoCnpjValido requisicao)
        {
            Post<RetornoDaLicenca>("licencas/cnpj", requisicao);
        }

        /// <summary>
        /// As in CNPJValido, the body is read only for an error code and is then dropped.
        /// </summary>
        public void InutilizaLicenca(RequisicaoDaInutilizacaoDaLicenca requisicao)
        {
            Post<RetornoDaLicenca>("licencas/inutilizar", requisicao);
        }

        public RetornoDoControleDadosDaUnidade DadosControleDaUnidade(RequisicaoDoControleDadosDaUnidade requisicao)
        {
            return Post<RetornoDoControleDadosDaUnidade>("licencas/unidade", requisicao);
        }
    }
}
