/*
 * Exception whose message names the expired product, with the produto argument inserted as given.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class LicencaExpiradaException : Exception
    {
        public LicencaExpiradaException(string produto) : base($"Licença expirada para produto {produto}")
        {

        }
    }
}
