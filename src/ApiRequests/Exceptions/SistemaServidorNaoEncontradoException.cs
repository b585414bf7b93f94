/*
 * Exception for a system not found on the server, with a caller-given message.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class SistemaServidorNaoEncontradoException : Exception
    {
        public SistemaServidorNaoEncontradoException(string message) : base(message)
        {
        }
    }
}
