namespace LicenseControlLib.ApiRequests.Models
{
    /// <summary>
    /// What every reply of the licence server shares: on a refusal, its ErrosDoServidor code and
    /// message.
    /// </summary>
    public class RetornoDaLicenca
    {
        public string erro;
        public string mensagem;

        public string Erro
        {
            get => erro;
            set => erro = value;
        }

        public string Mensagem
        {
            get => mensagem;
            set => mensagem = value;
        }
    }
}
