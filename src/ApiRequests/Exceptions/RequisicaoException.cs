/*
 * Wraps the exception from a failed request, naming the requested path in the message and keeping
 * the cause as InnerException.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class RequisicaoException : Exception
    {
        public RequisicaoException(string path, Exception innerException) : base($"Ocorreu um erro ao requisitar para {path}.", innerException)
        {
        }
    }
}
