/*
 * Exception for a license server (SLD) link that was not supplied; the second constructor keeps an
 * inner cause.
 */
using System;

namespace LicenseControl.DI.Exceptions
{
    public class ErroSLDServerVazioException : Exception
    {
        public ErroSLDServerVazioException() : base("Link para servidor de licença(SLD) não informado") { }
        public ErroSLDServerVazioException(Exception inner) : base("Link para servidor de licença(SLD) não informado", inner) { }
    }
}
