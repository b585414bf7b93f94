/*
 * Registers a new installation by posting to sistemas/registro and returns the licence key and
 * licence id from the reply.
 */
using LicenseControlLib.ApiRequests.Models;

namespace LicenseControlLib.ApiRequests.Repositories
{
    public class SystemRepository : RepositorioBase
    {
        public RetornoDaChaveDaLicenca RegistroOnline(RequisicaoDoRegistroOnline requisicao)
        {
            return Post<RetornoDaChaveDaLicenca>("sistemas/registro", requisicao);
        }
    }
}
