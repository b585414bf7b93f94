using System;

namespace LicenseControl.DI.Exceptions
{
    /// <summary>
    /// Raised when the licence server (SLD) fails; the message names the link that was used.
    /// </summary>
    public class ErroSLDServerException : Exception
    {
        public ErroSLDServerException(string sldLink, Exception inner) : base($"Erro ao acessar o servidor de licença(SLD) {sldLink}", inner) { }
    }
}
