/*
 * The reply of licencas/ok. dias_para_expirar is nullable, so DiasParaExpirar stays null when the
 * reply does not set it.
 */
namespace LicenseControlLib.ApiRequests.Models
{
    public class RetornoDaLicencaOk : RetornoDaLicenca
    {
        public int? dias_para_expirar;

        public int? DiasParaExpirar
        {
            get => dias_para_expirar;
            set => dias_para_expirar = value;
        }
    }
}
