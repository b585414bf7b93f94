/*
 * Exception for a license that is missing on the server. A null message falls back to a fixed
 * default text.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class LicencaServidorNaoEncontradaException : Exception
    {
        public LicencaServidorNaoEncontradaException(string message = null) : base(message ?? "Licença não encontrada no servidor")
        {
        }
    }
}
