/*
 * The reply of licencas/unidade. quantidade_da_unidade is not nullable, so a reply that lacks it
 * reads as 0.
 */
namespace LicenseControlLib.ApiRequests.Models
{
    public class RetornoDoControleDadosDaUnidade : RetornoDaLicenca
    {
        public int quantidade_da_unidade;

        public int QuantidadeDaUnidade
        {
            get => quantidade_da_unidade;
            set => quantidade_da_unidade = value;
        }
    }
}
