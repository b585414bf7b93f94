/*
 * Each repository request goes through Post. Post sends the request's snake_case form with the
 * fixed header from ApiConfigurations, then checks the reply in a fixed order: first a transport
 * that never completed, then an error code in the body, then an HTTP failure or an unreadable
 * body. Because the code is checked before the HTTP status, a refusal sent with an error status
 * still raises its own exception type.
 */
using System;
using System.Runtime.Serialization;
using LicenseControlLib.ApiRequests.Exceptions;
using LicenseControlLib.ApiRequests.Interfaces;
using LicenseControlLib.ApiRequests.Models;
using LicenseControlLib.Extensions;
using RestSharp;

namespace LicenseControlLib.ApiRequests.Repositories
{
    /// <summary>
    /// Posts a request as JSON to the licence server and reads its reply; a refusal becomes the
    /// exception of its ErrosDoServidor code, and no answer at all ServidorIndisponivelException.
    /// </summary>
    public abstract class RepositorioBase : IDisposable
    {
        /// <summary>
        /// One RestClient is built per repository instance, from ApiConfigurations.baseUrl, when
        /// the repository is created; Dispose leaves it untouched.
        /// </summary>
        private readonly RestClient _client = new RestClient(ApiConfigurations.baseUrl);

        protected T Post<T>(string resource, IRequisicaoDaLicenca requisicao) where T : RetornoDaLicenca, new()
        {
            var request = new RestRequest(resource, Method.POST);
            request.AddHeader(ApiConfigurations.n, ApiConfigurations.k);
            request.AddJsonBody(requisicao.InSnakeCase());

            var response = _client.Execute(request);
            // Only timeouts, connection failures and aborts land here. Any HTTP status, even 500,
            // counts as Completed and goes on to the checks below.
            if (response.ResponseStatus != ResponseStatus.Completed)
                throw new ServidorIndisponivelException(resource: resource, innerException: response.ErrorException);

            var retorno = Ler<T>(response.Content);
            if (!string.IsNullOrWhiteSpace(retorno?.Erro))
                throw Recusa(retorno, resource, response.Content);
            // Worked example: a 500 reply with an empty body makes Ler return a new T with no
            // Erro, so this line throws ComDadosDaRespostaException. A 200 reply with an empty
            // body passes and returns that empty T.
            if (!response.IsSuccessful || retorno == null)
                throw new ComDadosDaRespostaException(resource: resource, responseContent: response.Content);

            return retorno;
        }

        private static T Ler<T>(string content) where T : RetornoDaLicenca, new()
        {
            // An empty or whitespace body yields a fresh T with default fields rather than null.
            if (string.IsNullOrWhiteSpace(content))
                return new T();
            try
            {
                return SimpleJson.DeserializeObject<T>(content);
            }
            catch (SerializationException)
            {
                // Text that SimpleJson cannot parse becomes null here, and Post turns that into
                // ComDadosDaRespostaException.
                return null;
            }
        }

        private static Exception Recusa(RetornoDaLicenca retorno, string resource, string content)
        {
            // TryParse is case-sensitive here and also accepts numbers, so "l001" fails and "999"
            // parses. IsDefined then rejects values without a named member. Either case falls back
            // to the generic exception, which carries the server's own Mensagem.
            if (!Enum.TryParse(retorno.Erro, out ErrosDoServidor erro) || !Enum.IsDefined(typeof(ErrosDoServidor), erro))
                return new ComDadosDaRespostaException(retorno.Mensagem, resource, content);

            // For a known code the message comes from the enum's description, so the server's
            // Mensagem is dropped.
            var mensagem = erro.GetDescription();
            switch (erro)
            {
                case ErrosDoServidor.L001:
                    return new LicencaServidorNaoEncontradaException(mensagem);
                case ErrosDoServidor.L002:
                case ErrosDoServidor.L003:
                    return new SistemaServidorNaoEncontradoException(mensagem);
                case ErrosDoServidor.L012:
                case ErrosDoServidor.L019:
                    return new LimiteMaximoUsuariosPorLicencaException(mensagem);
                case ErrosDoServidor.L021:
                    return new CNPJNaoValidoParaProdutoPedidoException(mensagem);
                // Known codes with no exception type of their own keep the resource and the raw
                // body.
                default:
                    return new ComDadosDaRespostaException(mensagem, resource, content);
            }
        }

        public void Dispose()
        {
        }
    }
}
