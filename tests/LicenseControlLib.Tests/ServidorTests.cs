/*
 * Checks how the licence service and LicenseRepository react to the licence server. One part runs
 * CheckExpiration in console mode against the local server, an unreachable one, or with
 * environment data upload. Another part has Recusa answer a single request on
 * Ambiente.PortaDoServidor and maps each refusal code to its exception type and message. The last
 * test covers the hours of the scheduled check. Every server here listens on the same port, so
 * tests must not overlap, and the assembly's test parallelization is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using LicenseControlLib.ApiRequests.Exceptions;
using LicenseControlLib.ApiRequests.Models;
using LicenseControlLib.ApiRequests.Repositories;
using RestSharp;
using Xunit;

namespace LicenseControlLib.Tests
{
    public class ServidorTests
    {
        private const string NaoESuperUsuario = "Usuario não é super usuário, não será possivel abrir administração de licença";

        private static LicenseParameters NaConsole(bool extrairDados = false)
        {
            // Console or service mode, in which refusals are meant to reach the caller instead of
            // a form.
            return new LicenseParameters { AtConsoleOrService = true, ExtractData = extrairDados };
        }

        [Fact]
        public void ServerRefusalReachesTheCallerAtTheConsoleWithoutOpeningTheForm()
        {
            using (var ambiente = new Ambiente())
            using (Ambiente.Servidor())
            {
                var servico = ambiente.Iniciar();
                Exception erro = null;

                Ui.Rodar(() =>
                {
                    // Opening the form throws with its own message, so the check below passes only
                    // if the server refusal is what surfaces.
                    Ui.QuandoAbrir("LicenseForm", form => throw new Exception("O formulário de licença foi aberto na console."));
                    erro = Record.Exception(() => servico.CheckExpiration(NaConsole()));
                });

                Assert.Equal("Sistema não encontrado", erro.Message);
            }
        }

        [Fact]
        public void UnreachableServerIsLoggedAndWithNoStoredLicenceAnOrdinaryUserIsRefused()
        {
            using (var ambiente = new Ambiente())
            {
                // No server is started here, so the connection fails, and the user is the ordinary
                // "vendedor".
                var servico = ambiente.Iniciar("vendedor");
                Exception erro = null;

                // The caller gets the super-user refusal, while the failed connection appears only
                // in the log.
                var log = Ambiente.ErroNoLog(() => erro = Record.Exception(() => servico.CheckExpiration(NaConsole())));

                Assert.Equal(NaoESuperUsuario, erro.Message);
                Assert.Contains(nameof(ServidorIndisponivelException), log);
            }
        }

        [Fact]
        public void OnlineRegistrationIsRefusedByTheServer()
        {
            using (var ambiente = new Ambiente())
            using (Ambiente.Servidor())
            {
                var servico = ambiente.Iniciar();

                // The online registration call throws the server's refusal itself rather than
                // logging it.
                var erro = Assert.Throws<SistemaServidorNaoEncontradoException>(() => servico.OnlineRegister("H", cnpj: "11.222.333/0002-62", pais: "BR"));

                Assert.Equal("Sistema não encontrado", erro.Message);
                Assert.False(servico.HasAnyLicense());
            }
        }

        [Fact]
        public void EnvironmentDataIsSentInOneRequestAndItsRefusalIsOnlyLogged()
        {
            using (var ambiente = new Ambiente())
            using (Ambiente.Servidor())
            {
                // The first CNPJ given to Iniciar is the one checked below as used by the add-on.
                var servico = ambiente.Iniciar("manager", "11.222.333/0002-62", "99.888.777/0001-66");
                var saida = string.Empty;

                // The data upload's refusal is only logged, and the key request is still sent
                // afterwards.
                var log = Ambiente.ErroNoLog(() => saida = Ambiente.Saida(() => Record.Exception(() => servico.CheckExpiration(NaConsole(extrairDados: true)))));

                Assert.Contains(nameof(SistemaServidorNaoEncontradoException), log);
                var linhas = saida.Split('\n').Where(l => l.StartsWith("POST ")).ToList();
                // Exactly two POSTs: the environment data first, then the licence key.
                Assert.Equal(2, linhas.Count);
                Assert.StartsWith("POST /licencas/chave", linhas[1]);
                Assert.StartsWith("POST /sistemas/dados {", linhas[0]);
                // Cuts the JSON body from the first '{' to the last '}' of the logged line.
                var json = linhas[0].Substring(linhas[0].IndexOf('{'), linhas[0].LastIndexOf('}') - linhas[0].IndexOf('{') + 1);
                var dados = SimpleJson.DeserializeObject<Dictionary<string, object>>(json);
                Assert.Equal(("EXEMPLO", "X0000000001", "0020000001", "000000000031000001"), ((string)dados["produto"], (string)dados["hardware_key"], (string)dados["install_id"], (string)dados["system_id"]));
                var detalhes = ((IEnumerable<object>)dados["detalhes"]).Cast<IDictionary<string, object>>().ToList();
                // The details come as one OADM, four OBPL, one user count, two Entidade and two
                // CNPJ entries, in that order.
                Assert.Equal(new[] { "OADM", "OBPL", "OBPL", "OBPL", "OBPL", "ContagemDeUsuarios", "Entidade", "Entidade", "CNPJ", "CNPJ" }, detalhes.Select(d => (string)d["tipo_de_dado"]));
                // SimpleJson reads integers as long, hence 2L.
                Assert.Equal(2L, detalhes.Single(d => (string)d["tipo_de_dado"] == "ContagemDeUsuarios")["contagem_de_usuarios"]);
                var usados = detalhes.Where(d => (bool)d["usado_pelo_addon"]).Select(d => (string)d["tipo_de_dado"] + " " + d["cnpj"]);
                // Only the OBPL entry for 11.222.333/0002-62 is marked as used by the add-on.
                Assert.Equal(new[] { "OBPL 11.222.333/0002-62" }, usados);
            }
        }

        [Theory]
        [InlineData("L001", typeof(LicencaServidorNaoEncontradaException), "Licença não encontrada")]
        [InlineData("L003", typeof(SistemaServidorNaoEncontradoException), "Sistema não encontrado para Licença")]
        [InlineData("L012", typeof(LimiteMaximoUsuariosPorLicencaException), "Usuarios excedem quantidade contratada")]
        [InlineData("L019", typeof(LimiteMaximoUsuariosPorLicencaException), "Atingido limite máximo de usuários por licença")]
        [InlineData("L021", typeof(CNPJNaoValidoParaProdutoPedidoException), "CNPJ não é valido para produto no pedido")]
        [InlineData("L007", typeof(ComDadosDaRespostaException), "Licença expirada")]
        [InlineData("X99", typeof(ComDadosDaRespostaException), "recusa desconhecida")]
        [InlineData(null, typeof(ServidorIndisponivelException), "Não foi possivel conectar ao servidor remoto")]
        public void RepositoriesTurnEachRefusalIntoItsException(string codigo, Type tipo, string mensagem)
        {
            // With no code no server is started, so the call fails to connect; a null resource in
            // using is simply not disposed.
            using (codigo == null ? null : new Recusa(codigo))
            using (var repositorio = new LicenseRepository())
            {
                var erro = Record.Exception(() => repositorio.LicencaOk(new RequisicaoDaLicencaOk { HashLicenseId = "h" }));

                // Known codes give fixed messages: L007 maps to "Licença expirada", not the
                // server's text. The unknown X99 keeps the server's "mensagem".
                Assert.IsType(tipo, erro);
                Assert.Equal(mensagem, erro.Message);
            }
        }

        /// <summary>
        /// A server that answers once with the given refusal code.
        /// </summary>
        private sealed class Recusa : IDisposable
        {
            /// <summary>
            /// Opened on the shared port, so each case must close it before the next one opens the
            /// port again.
            /// </summary>
            private readonly HttpListener _listener = new HttpListener();

            public Recusa(string codigo)
            {
                _listener.Prefixes.Add($"http://127.0.0.1:{Ambiente.PortaDoServidor}/");
                _listener.Start();
                // Only one context is requested, so a second request gets no answer.
                _listener.BeginGetContext(resultado =>
                {
                    var resposta = _listener.EndGetContext(resultado).Response;
                    // Builds a 400 body {"erro": code, "mensagem": "recusa desconhecida"}, which
                    // the repository turns into an exception.
                    var corpo = Encoding.UTF8.GetBytes($"{{\"erro\":\"{codigo}\",\"mensagem\":\"recusa desconhecida\"}}");
                    resposta.StatusCode = 400;
                    resposta.OutputStream.Write(corpo, 0, corpo.Length);
                    resposta.Close();
                }, null);
            }

            /// <summary>
            /// Closing the listener frees the port for the next case.
            /// </summary>
            public void Dispose() => _listener.Close();
        }

        [Fact]
        public void ScheduledCheckRunsAfterTheSecondHourUnlessTheLastCheckWasPastIt()
        {
            using (var ambiente = new Ambiente())
            {
                var servico = ambiente.Iniciar("vendedor");
                var agora = DateTime.Now.TimeOfDay;
                // The first scheduled time is two minutes ago and the second one minute ago, so
                // the second hour has already passed.
                servico.PrimeiraVerificacaoProgramada = agora - TimeSpan.FromMinutes(2);
                servico.SegundaVerificacaoProgramada = agora - TimeSpan.FromMinutes(1);
                var parametros = NaConsole();
                parametros.ValidateHour = true;

                // The last check was 90 s ago, before the second hour, so the check runs and the
                // ordinary user is refused.
                servico.UltimaVerificacaoEfetuada = agora - TimeSpan.FromSeconds(90);
                Assert.Equal(NaoESuperUsuario, Record.Exception(() => servico.CheckExpiration(parametros))?.Message);

                // The last check was 30 s ago, after the second hour, so the check is skipped and
                // nothing is thrown.
                servico.UltimaVerificacaoEfetuada = agora - TimeSpan.FromSeconds(30);
                servico.CheckExpiration(parametros);
            }
        }
    }
}
