/*
 * xUnit tests of the library's database work against the SQLite files served through the SQL
 * Server provider. Each test builds its own Ambiente inside a using block, so it starts from
 * freshly seeded databases and the folder is deleted afterwards. Some tests call Init through
 * Ambiente.Iniciar and check the environment it fills, the licence table it creates or completes,
 * and how it reports errors. Others check the company, branch, user and SLD lookups directly, with
 * the expected values taken from the seed scripts.
 */
using System;
using System.Linq;
using LicenseControl.DI.Repositories;
using LicenseControlLib.ApiRequests.Services;
using LicenseControlLib.Models;
using Xunit;

namespace LicenseControlLib.Tests
{
    public class BancoTests
    {
        private static int Colunas(Ambiente ambiente, string tabela)
        {
            // The rewriter turns [SBO_EXEMPLO].[SYS].[COLUMNS] into one row per column of each
            // table, with the table's rowid as OBJECT_ID, and turns OBJECT_ID('SBO_EXEMPLO..t')
            // into that table's rowid. For a table that does not exist the id is NULL, nothing
            // matches, and the count is 0.
            return SqlDialect.ExecuteScalar<int>($"SELECT COUNT(NAME) FROM [SBO_EXEMPLO].[SYS].[COLUMNS] WHERE OBJECT_ID = OBJECT_ID('SBO_EXEMPLO..{tabela}')", ambiente.Conexao);
        }

        [Fact]
        public void InitFillsTheEnvironmentFromTheDatabasesAndRefusesMissingProductOrUser()
        {
            using (var ambiente = new Ambiente())
            {
                ambiente.Iniciar();

                // Only checked for being filled, not for a specific value.
                Assert.False(string.IsNullOrWhiteSpace(ambiente.Dados.DataBaseVersion));
                Assert.Equal("1000190", ambiente.Dados.SapVersion);
                Assert.False(ambiente.Dados.IsHana);
                Assert.Equal("https://sld-exemplo:40000", ambiente.Dados.SLDLink);

                // A name of only white space counts as missing.
                ambiente.Dados.ProductName = " ";
                Assert.Equal("Nome do produto deve ser informado", Assert.Throws<Exception>(() => ambiente.Iniciar()).Message);
                // Restored so that the missing user is the only reason Init fails next.
                ambiente.Dados.ProductName = "EXEMPLO";
                Assert.Equal("Nome do usuário logado deve ser informado", Assert.Throws<Exception>(() => ambiente.Iniciar("")).Message);
            }
        }

        [Fact]
        public void LicenceTableIsCreatedOrCompletedAndHoldsOneProductsRows()
        {
            using (var ambiente = new Ambiente())
            {
                var servico = ambiente.Iniciar();

                Assert.False(servico.HasAnyLicense());
                // Init creates the missing table with nine columns.
                Assert.Equal(9, Colunas(ambiente, "TST_License"));
                Assert.Null(servico.GetLicenseInfo().ProductName);
                // With no row for this product, asking for its hash fails with this message.
                Assert.Equal("Não existe licença pra esse produto", Assert.Throws<Exception>(() => servico.GetPluginIdHash()).Message);

                foreach (var produto in new[] { "EXEMPLO", "OUTRO" })
                    new License(Ambiente.Banco) { TableName = "TST_License", ProductName = produto, DateAdd = DateTime.Now, HashLicenseId = "h-" + produto }.Add(ambiente.Conexao);
                // Takes Id 1 to be the EXEMPLO row, the first one added to a table Init has just
                // created.
                new License(Ambiente.Banco) { TableName = "TST_License", Id = 1, ProductName = "EXEMPLO", DateAdd = DateTime.Now, HashLicenseId = "h2" }.Update(ambiente.Conexao);
                Assert.Equal("h2", servico.GetPluginIdHash());
                // Rows with a hash alone do not make HasAnyLicense true.
                Assert.False(servico.HasAnyLicense());

                // Removes only this product's rows; the OUTRO row must survive, which shows the
                // table is shared by products.
                servico.RemoveLastLicenses();
                var produtos = SqlDialect.Get("SELECT ProductName FROM [SBO_EXEMPLO]..[TST_License]", ambiente.Conexao, r => r["ProductName"] as string);
                Assert.Equal(new[] { "OUTRO" }, produtos);
            }
        }

        [Fact]
        public void LicenceTableOfTheOldLayoutGetsTheNewColumns()
        {
            using (var ambiente = new Ambiente())
            {
                // The old layout in T-SQL form: the primary key constraint follows the last column
                // without a comma, and Id is int IDENTITY(1,1). The rewriter turns these into an
                // INTEGER primary key with AUTOINCREMENT, so the statement runs on SQLite.
                SqlDialect.ExecuteSql("CREATE TABLE [SBO_EXEMPLO]..[TST_License]([Id] [int] IDENTITY(1,1) NOT NULL, [DateAdd] [datetime] NULL, [UserName] [nvarchar](50) NULL, [MachineName] [nvarchar](400) NULL, [LicenseKey] [nvarchar](4000) NULL, [ProductName] [nvarchar](4000) NULL CONSTRAINT [PK_TST_License] PRIMARY KEY CLUSTERED ([Id] ASC))", ambiente.Conexao);
                Assert.Equal(6, Colunas(ambiente, "TST_License"));

                Assert.False(ambiente.Iniciar().HasAnyLicense());

                // Init adds the three newer columns to the six existing ones instead of recreating
                // the table.
                Assert.Equal(9, Colunas(ambiente, "TST_License"));
            }
        }

        [Fact]
        public void CompanyDataForTheServerComesFromTheCompanyDatabase()
        {
            using (var ambiente = new Ambiente())
            {
                var dados = new DadosDoSistemaService(ambiente.Conexao);

                var matriz = dados.ObterDadosDaMatriz();
                // The expected values come from the company database seed scripts in the test data
                // folder.
                Assert.Equal(("OADM", "11.222.333/0001-81", "RJ", "Rio de Janeiro"), (matriz.TipoDeDado, matriz.Cnpj, matriz.Estado, matriz.Municipio));
                Assert.Equal("Exemplo Comércio de Peças Ltda", matriz.CompanyName);
                var filiais = dados.ObterDadosDasFiliais();
                Assert.Equal(4, filiais.Count);
                Assert.Contains(filiais, f => f.BranchName == "Filial Curitiba" && f.Municipio == "Curitiba" && f.Cnpj == "11.222.333/0003-43");
                Assert.Equal(2, dados.ObterContagemDeUsuarios().ContagemDeUsuarios);
                var entidades = dados.ObterDadosDasEntidades();
                Assert.Equal(new[] { "11.222.333/0001-81", "44.555.666/0001-81" }, entidades.Select(e => e.Cnpj).OrderBy(c => c));
                Assert.All(entidades, e => Assert.Equal("Entidade", e.TipoDeDado));

                Assert.Equal(new[] { "manager", "vendedor" }, dados.ObterUsuariosDoSap().Select(u => u.CodigoDoUsuario).OrderBy(c => c));
                var vendedor = dados.ObterUsuarioDoSapPor("vendedor");
                Assert.Equal(("N", "Vendas"), (vendedor.SuperUsuario, vendedor.Departamento));
                // A code holding a quote and an OR clause must match no user; it must not widen
                // the query to every row.
                Assert.Null(dados.ObterUsuarioDoSapPor("vendedor' OR '1'='1"));
            }
        }

        [Fact]
        public void BranchesOfferedForRegistrationHaveOneEntryPerFiscalId()
        {
            using (var ambiente = new Ambiente())
            {
                var filiais = new FilialDoSapServico(Ambiente.Banco, ambiente.Conexao);

                var juridicas = filiais.ObterPessoaJuridica();
                Assert.Equal(3, juridicas.Count);
                // One entry per CNPJ, even where several branches share one.
                Assert.Equal(juridicas.Count, juridicas.Select(f => f.Cnpj).Distinct().Count());
                Assert.Contains(juridicas, f => f.Cnpj == "11.222.333/0001-81" && f.Country == "BR");
                Assert.All(juridicas, f => Assert.NotNull(f.Country));
                var fisica = Assert.Single(filiais.ObterPessoaFisica());
                Assert.Equal(("Produtor Rural BH", "987.654.321-00"), (fisica.Name, fisica.Cpf));
            }
        }

        [Fact]
        public void SldLinkComesFromAccessUrlElseFromNameAndPortAndIsEmptyWithoutTheSld()
        {
            using (var ambiente = new Ambiente())
            {
                var servico = ambiente.Iniciar();
                Assert.Equal("https://sld-exemplo:40000", servico.ObterSLDLinkPeloBanco(ambiente.Conexao));

                // The parameter is added through the callback on the command the helper builds.
                SqlDialect.ExecuteSql("UPDATE [SLDModel.SLDData]..[LicenseServers] SET ACCESSURL = NULL, PORT = @porta", ambiente.Conexao, comando =>
                {
                    var porta = comando.CreateParameter();
                    porta.ParameterName = "@porta";
                    porta.Value = 40001;
                    comando.Parameters.Add(porta);
                });
                // With ACCESSURL cleared, the link is built from the server name and the new port.
                Assert.Equal("https://sld-exemplo:40001", servico.ObterSLDLinkPeloBanco(ambiente.Conexao));
            }
            using (var semSld = new Ambiente(comSld: false))
            {
                // Without the SLDModel scripts, that database is never attached and the link is an
                // empty string.
                Assert.Equal(string.Empty, semSld.Iniciar().ObterSLDLinkPeloBanco(semSld.Conexao));
            }
        }

        [Fact]
        public void SldRefusalDuringInitIsAWarningAndInitStopsAtTheMissingHardwareKey()
        {
            using (var ambiente = new Ambiente())
            {
                // Clearing the three keys lets Init reach the SLD step and then stop at the first
                // key it checks.
                ambiente.Dados.HardwareKey = ambiente.Dados.InstallNumber = ambiente.Dados.SystemNumber = null;
                Exception erro = null;

                // Record.Exception inside Saida lets the printed output be captured even though
                // Init throws.
                var saida = Ambiente.Saida(() => erro = Record.Exception(() => ambiente.Iniciar()));

                Assert.Equal("HardwareKey deve ser informado", erro.Message);
                // The refusal is printed as a warning rather than thrown, since the exception that
                // surfaces is the one about the missing key.
                Assert.Contains("Warning: Erro ao acessar o servidor de licença(SLD) https://sld-exemplo:40000", saida);
            }
        }
    }
}
