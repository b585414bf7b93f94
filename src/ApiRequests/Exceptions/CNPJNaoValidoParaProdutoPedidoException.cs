/*
 * Exception with only a caller-given message, for a CNPJ not valid for an order's product.
 */
using System;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class CNPJNaoValidoParaProdutoPedidoException : Exception
    {
        public CNPJNaoValidoParaProdutoPedidoException(string message) : base(message) { }
    }
}
