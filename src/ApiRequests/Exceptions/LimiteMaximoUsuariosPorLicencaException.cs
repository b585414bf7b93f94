/*
 * Exception for reaching the maximum number of users per license, with a caller-given message.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class LimiteMaximoUsuariosPorLicencaException : Exception
    {
        public LimiteMaximoUsuariosPorLicencaException(string message) : base(message) { }
    }
}
