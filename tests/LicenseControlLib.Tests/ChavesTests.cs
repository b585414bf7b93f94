/*
 * Checks three pieces of licence handling without any form or server. Text that is not a licence
 * key must make GetLicense throw. CNPJ verdicts must survive a round trip through the list's
 * string form and be answered locally only when they were checked the same day. The SLD server
 * path must be chosen from the licence server, then the SLD, then the database host.
 */
using System;
using System.Collections.Generic;
using LicenseControl.DI;
using LicenseControlLib.ApiRequests.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LicenseControlLib.Tests
{
    public class ChavesTests
    {
        [Theory]
        [InlineData("isto não é uma chave")]
        [InlineData("c29tZSB0ZXh0IHRoYXQgaXMgbm90IGEga2V5")]
        public void TextThatIsNotALicenceKeyIsRefused(string texto)
        {
            // Any exception type passes; only the refusal itself is checked.
            Assert.ThrowsAny<Exception>(() => LicenseInfoService.GetLicense(texto));
        }

        [Fact]
        public void CnpjVerdictKeptInTheEncryptedListIsAnsweredLocallyOnlyTheSameDay()
        {
            var lista = new List<CNPJVerificado>();
            // The CNPJ is stored with punctuation, yet the lookups below use bare digits, so the
            // list must compare CNPJs by their digits.
            ServicoVerificacaoDeCnpj.AtualizarListaComCNPJ(lista, "11.222.333/0001-81", false);
            ServicoVerificacaoDeCnpj.AtualizarListaComCNPJ(lista, "44555666000199", true);

            // Writes the list to its string form and reads it back, so every later lookup works on
            // the restored copy.
            var lida = ServicoVerificacaoDeCnpj.ObterListaParaString(ServicoVerificacaoDeCnpj.ObterStringParaLista(lista));

            // The string form must not show the CNPJ digits in plain text.
            Assert.DoesNotContain("11222333000181", ServicoVerificacaoDeCnpj.ObterStringParaLista(lista));
            Assert.False(ServicoVerificacaoDeCnpj.CNPJValidoLocalmente(lida, "11222333000181"));
            Assert.True(ServicoVerificacaoDeCnpj.CNPJValidoLocalmente(lida, "44.555.666/0001-99"));
            // A CNPJ that was never added gives null, meaning no local verdict, rather than false.
            Assert.Null(ServicoVerificacaoDeCnpj.CNPJValidoLocalmente(lida, "99.999.999/0001-99"));

            // Index 1 is the second entry added, the valid one; dating its check one day back must
            // turn its answer into null.
            lida[1].UltimaVerificacao = DateTime.Now.AddDays(-1);
            var deOntem = ServicoVerificacaoDeCnpj.ObterListaParaString(ServicoVerificacaoDeCnpj.ObterStringParaLista(lida));
            Assert.Null(ServicoVerificacaoDeCnpj.CNPJValidoLocalmente(deOntem, "44555666000199"));
        }

        [Fact]
        public void SldServerPathPrefersTheLicenceServerThenTheSldThenTheDatabaseHost()
        {
            var sap = new Nampula.UI.ApplicationSAP();
            sap.Company.ServerName = "sapsrv:30015";
            Assert.Equal("https://sapsrv:40000", LicenseService.Instance.GetSldServerPath(sap));

            sap.CompanySbo.SLDServer = "sld:40000";
            Assert.Equal("https://sld:40000", LicenseService.Instance.GetSldServerPath(sap));

            sap.CompanySbo.LicenseServer = "https://lic:40000";
            // A licence server that already has its scheme is used as given and beats the SLD.
            Assert.Equal("https://lic:40000", LicenseService.Instance.GetSldServerPath(sap));
        }
    }
}
