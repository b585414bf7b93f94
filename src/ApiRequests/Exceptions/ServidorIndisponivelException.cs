/*
 * Connection-failure exception built on ComDadosDaRespostaException. It carries Resource and
 * ResponseContent, uses the same default message and multi-line ToString, and is caught by
 * handlers of the base type.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class ServidorIndisponivelException : ComDadosDaRespostaException
    {
        public ServidorIndisponivelException(
            string message = null,
            string resource = null,
            string responseContent = null,
            Exception innerException = null)
            : base(message ?? $"Não foi possivel conectar ao servidor remoto", resource, responseContent, innerException)
        { }
    }
}
