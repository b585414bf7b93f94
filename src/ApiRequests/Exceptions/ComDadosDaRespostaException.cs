/*
 * Exception that keeps the requested resource and the response body next to the message, and
 * prints them all in a multi-line ToString. When no message is given, it falls back to a fixed
 * connection-failure text.
 */
using System;
using System.Collections.Generic;

namespace LicenseControlLib.ApiRequests.Exceptions
{
    public class ComDadosDaRespostaException : Exception
    {
        public ComDadosDaRespostaException(
           string message = null,
           string resource = null,
           string responseContent = null,
           Exception innerException = null)
           : base(message ?? $"Não foi possivel conectar ao servidor remoto", innerException)
        {
            Resource = resource;
            ResponseContent = responseContent;
        }

        public string Resource { get; }
        public string ResponseContent { get; }

        /// <summary>
        /// Joins lines with CRLF in this order: type name and message, then Resource, then Response
        /// Content only when it is non-empty, then the stack trace, then the inner exception's full
        /// ToString. Resource is written even when it is null, as an empty value.
        /// </summary>
        public override string ToString()
        {
            var list = new List<string>
            {
                GetType().Name + ": " + Message
            };
            list.Add("Resource: " + Resource);
            if (!string.IsNullOrEmpty(ResponseContent))
            {
                list.Add("Response Content: " + ResponseContent);
            }
            list.Add("StackTrace: " + StackTrace);
            if (InnerException != null)
            {
                list.Add($"InnerException: {InnerException}");
            }
            return string.Join("\r\n", list);
        }
    }
}
