/*
 * Posts an installation's environment data to sistemas/dados. The reply carries nothing beyond a
 * possible refusal, which Post raises as an exception.
 */
using LicenseControlLib.ApiRequests.Models;

namespace LicenseControlLib.ApiRequests.Repositories
{
    public class SystemDatasRepository : RepositorioBase
    {
        public void CriarDadosDoSistema(RequisicaoDeCriacaoDeDadosDoSistema requisicao)
        {
            Post<RetornoDaLicenca>("sistemas/dados", requisicao);
        }
    }
}
