/*
 * Gathers company data from the current company database (SQL Server or HANA) and sends it as one
 * request through SystemDatasRepository. SalvarDadosDoSistemaNoServidor builds a header from
 * DadosDoAmbiente, then adds head office, branch, user-count and entity details, then the fiscal
 * IDs from the optional extraction service. The service step must run last, because it marks only
 * the details already in the list. Each query is written in SQL Server bracket syntax and is
 * rewritten by ReplaceForHana when the connection is HANA. Dispose releases the repository that
 * this class creates itself.
 */
using LicenseControl.DI;
using LicenseControl.DI.Repositories;
using LicenseControl.DI.Repositorio;
using LicenseControlLib.ApiRequests.Models;
using LicenseControlLib.ApiRequests.Repositories;
using LicenseControlLib.DataExtraction;
using LicenseControlLib.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace LicenseControlLib.ApiRequests.Services
{
    public class DadosDoSistemaService : IDisposable
    {
        /// <summary>
        /// Values for TipoDeDado, which tag each detail with the query or source it came from.
        /// </summary>
        private const string OADM = "OADM";
        private const string OBPL = "OBPL";
        private const string OUSR = "OUSR";
        private const string CONTAGEM_DE_USUARIOS = "ContagemDeUsuarios";
        private const string ENTIDADE = "Entidade";
        private const string CNPJ = "CNPJ";
        /// <summary>
        /// Database name checked on SQL Server and schema name checked on HANA before the entity
        /// query runs.
        /// </summary>
        private const string BASE_DO_TAXONE = "SBO_TaxOne";
        /// <summary>
        /// {0} and {1} are filled with string.Replace, not string.Format, and both receive the
        /// current DBName. Callers append their own WHERE clause after the join.
        /// </summary>
        private const string QUERY_USUARIO = @"SELECT 
                            A.[USER_CODE] as ""CODIGODOUSUARIO"",
                            A.[U_NAME] as ""NOMEDOUSUARIO"",
                            A.[SUPERUSER] as ""SUPERUSUARIO"",
                            B.[Name] as ""DEPARTAMENTO""
                        FROM [{0}].[DBO].[OUSR] AS A
                        left join [{1}].[DBO].[OUDP] as B on B.[Code] = A.[Department]";


        /// <summary>
        /// Optional and public; it must be assigned before SalvarDadosDoSistemaNoServidor is
        /// called, or no fiscal IDs from extraction are added.
        /// </summary>
        public IDataExtractionService dataExtractionService;

        private readonly DbConnectionString _dbConnectionString;
        private readonly SystemDatasRepository _systemDatasRepository;
        /// <summary>
        /// Excluded both from the user list and from the user count, so the two stay consistent.
        /// </summary>
        private static readonly string[] USUARIOS_IGNORADOS = new[] { "B1i", "Workflow", "Support", "AlertSvc" };

        /// <summary>
        /// Uses 'as string', so a DBNull column such as a missing department from the left join
        /// becomes null instead of throwing.
        /// </summary>
        private UsuarioDoSap DataReaderToUsuarioDoSap(IDataReader reader)
        {
            return new UsuarioDoSap
            {
                CodigoDoUsuario = reader["CODIGODOUSUARIO"] as string,
                NomeDoUsuario = reader["NOMEDOUSUARIO"] as string,
                SuperUsuario = reader["SUPERUSUARIO"] as string,
                Departamento = reader["DEPARTAMENTO"] as string,
            };
        }

        /// <summary>
        /// The repository is created here and owned by this instance, which is why Dispose must be
        /// called.
        /// </summary>
        public DadosDoSistemaService(DbConnectionString dbConnectionString)
        {
            _dbConnectionString = dbConnectionString;
            _systemDatasRepository = new SystemDatasRepository();
        }

        /// <summary>
        /// One mapper serves the head office, branch and entity queries. CNPJ, UF and MUNICIPIO are
        /// read in every case, and each optional name column is read only when that query selects
        /// it.
        /// </summary>
        private DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema DataReaderToDetalhesDosDados(IDataReader reader)
        {
            var dados = new DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema
            {
                Cnpj = reader[CNPJ] as string,
                Estado = reader["UF"] as string,
                Municipio = reader["MUNICIPIO"] as string
            };

            if (reader.HasColumn("COMPANYNAME")) dados.CompanyName = reader["COMPANYNAME"] as string;
            if (reader.HasColumn("BRANCHNAME")) dados.BranchName = reader["BRANCHNAME"] as string;
            if (reader.HasColumn("RAZAOSOCIAL")) dados.RazaoSocial = reader["RAZAOSOCIAL"] as string;
            if (reader.HasColumn("NOMEFANTASIA")) dados.NomeFantasia = reader["NOMEFANTASIA"] as string;

            return dados;
        }

        /// <summary>
        /// First removes ".[DBO]", then turns every bracket into a double quote. For example,
        /// [DB].[DBO].[OUSR] becomes [DB].[OUSR] and then "DB"."OUSR". The match is case-sensitive,
        /// so only the uppercase DBO is stripped.
        /// </summary>
        private string ReplaceForHana(string sql)
        {
            return Regex.Replace(Regex.Replace(sql, @"\.\[DBO\]", ""), @"\[|\]", "\"");
        }

        /// <summary>
        /// When the extraction service is unset, ObterCnpjsPeloServicoDeExtracao returns null and
        /// the request is left unchanged.
        /// </summary>
        private void ObtencaoDeDadosPelaExtracao(RequisicaoDeCriacaoDeDadosDoSistema requisicaoDeCriacaoDeDadosDoSistema)
        {
            var detalhesDaExtracaoDoTaxone = ObterCnpjsPeloServicoDeExtracao();

            if (detalhesDaExtracaoDoTaxone != null)
            {
                // Marking happens before the AddRange, so only details from the standard queries
                // are flagged, and the appended extraction entries are not.
                MarcarUtilizacaoDeCnpjPorAddon(requisicaoDeCriacaoDeDadosDoSistema, detalhesDaExtracaoDoTaxone);
                requisicaoDeCriacaoDeDadosDoSistema.Detalhes.AddRange(detalhesDaExtracaoDoTaxone);
            }
        }

        /// <summary>
        /// ObterContagemDeUsuarios always builds a new object, so its null check never skips the
        /// count.
        /// </summary>
        private void ObtencaoDeDadosPadrao(RequisicaoDeCriacaoDeDadosDoSistema requisicaoDeCriacaoDeDadosDoSistema)
        {
            var detalhesDaMatriz = ObterDadosDaMatriz();
            var detalhesDasFiliais = ObterDadosDasFiliais();
            var detalhesDaContagemDeUsuarios = ObterContagemDeUsuarios();


            // Verifica se não é nulo e acrescenta um dado a requisição
            if (detalhesDaMatriz != null)
            {
                requisicaoDeCriacaoDeDadosDoSistema.Detalhes.Add(detalhesDaMatriz);
            }

            // Verifica se há algo dentro da lista e acrescenta na requisição
            if (detalhesDasFiliais.Any())
            {
                requisicaoDeCriacaoDeDadosDoSistema.Detalhes.AddRange(detalhesDasFiliais);
            }

            if (detalhesDaContagemDeUsuarios != null)
            {
                requisicaoDeCriacaoDeDadosDoSistema.Detalhes.Add(detalhesDaContagemDeUsuarios);
            }

            // Verifica se há algo dentro da lista e acrescenta na requisição
            var detalhesDasEntidades = ObterDadosDasEntidades();
            if (detalhesDasEntidades.Any())
            {
                requisicaoDeCriacaoDeDadosDoSistema.Detalhes.AddRange(detalhesDasEntidades);
            }
        }


        /// <summary>
        /// Sets UsadoPeloAddon on every existing detail whose Cnpj appears among the extracted IDs.
        /// somenteCnpjs is a deferred query and is re-enumerated for each detail.
        /// </summary>
        private void MarcarUtilizacaoDeCnpjPorAddon(RequisicaoDeCriacaoDeDadosDoSistema dados, List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema> cnpjs)
        {
            var somenteCnpjs = cnpjs.Select(x => x.Cnpj);

            dados.Detalhes.ForEach(x =>
            {
                if (somenteCnpjs.Contains(x.Cnpj))
                    x.UsadoPeloAddon = true;
            });
        }

        /// <summary>
        /// Wraps each fiscal ID in a detail tagged CNPJ that carries only the Cnpj value. Returns
        /// null, not an empty list, when no service is set.
        /// </summary>
        public List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema> ObterCnpjsPeloServicoDeExtracao()
        {
            if(dataExtractionService != null)
                return dataExtractionService.GetFiscalIds().Select(taxCode => new DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema { TipoDeDado = CNPJ, Cnpj = taxCode }).ToList();

            return null;
        }

        /// <summary>
        /// Counts matching rows in the named database's catalog; any count above zero means the
        /// table exists. The name is concatenated directly into the SQL.
        /// </summary>
        private bool TableExistSql(string dbName, string tablename)
        {
            var sql = "SELECT COUNT(*) FROM [" + dbName + "].[SYS].[TABLES] " +
                                      "WHERE NAME = N'" + tablename + "'";

            return SqlDialect.ExecuteScalar<int>(sql, _dbConnectionString) > 0;
        }

        /// <summary>
        /// HANA reports COUNT(*) as a 64-bit value, hence the long. Here dbName is matched as a
        /// schema name.
        /// </summary>
        private bool TableExistHana(string dbName, string tablename)
        {
            var sql = "SELECT COUNT(*) FROM \"SYS\".\"TABLES\" " +
                             "WHERE \"TABLE_NAME\" = N'" + tablename + "' " +
                             "AND \"SCHEMA_NAME\" = N'" + dbName + "'";

            return SqlDialect.ExecuteScalar<long>(sql, _dbConnectionString) > 0;
        }

        /// <summary>
        /// Order matters: the header supplies the empty Detalhes list, the standard queries fill
        /// it, and the extraction step then marks and appends.
        /// </summary>
        public void SalvarDadosDoSistemaNoServidor(DadosDoAmbiente dadosDoAmbiente)
        {
            var requisicaoDeCriacaoDeDadosDoSistema = ObterCabecalhoDosDadosDoSistema(dadosDoAmbiente);
            ObtencaoDeDadosPadrao(requisicaoDeCriacaoDeDadosDoSistema);
            ObtencaoDeDadosPelaExtracao(requisicaoDeCriacaoDeDadosDoSistema);

            // Se a coleção de detalhes não for vazia, envia a requisição
            if (requisicaoDeCriacaoDeDadosDoSistema.Detalhes.Any())
            {
                _systemDatasRepository.CriarDadosDoSistema(requisicaoDeCriacaoDeDadosDoSistema);
            }
        }

        /// <summary>
        /// Detalhes starts as an empty list so the fill steps can call Add and AddRange directly.
        /// </summary>
        private RequisicaoDeCriacaoDeDadosDoSistema ObterCabecalhoDosDadosDoSistema(DadosDoAmbiente dadosDoAmbiente)
        {
            var requisicaoDeCriacaoDeDadosDoSistema = new RequisicaoDeCriacaoDeDadosDoSistema
            {
                Produto = dadosDoAmbiente.ProductName,
                HardwareKey = dadosDoAmbiente.HardwareKey,
                VersaoDoAddon = dadosDoAmbiente.AddOnVersion,
                VersaoDoBanco = dadosDoAmbiente.DataBaseVersion,
                VersaoDoSap = dadosDoAmbiente.SapVersion,
                Banco = dadosDoAmbiente.DataBase,
                InstallId = dadosDoAmbiente.InstallNumber,
                SystemId = dadosDoAmbiente.SystemNumber,
                Usuario = dadosDoAmbiente.LoggedUser,
                Detalhes = new List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>()
            };

            return requisicaoDeCriacaoDeDadosDoSistema;
        }

        /// <summary>
        /// Single quotes in userName are doubled before being embedded. A null userName yields an
        /// empty literal. Returns null when no row matches.
        /// </summary>
        public UsuarioDoSap ObterUsuarioDoSapPor(string userName)
        {
            var connectionString = _dbConnectionString;
            var sql = QUERY_USUARIO.Replace("{0}", connectionString.DBName).Replace("{1}", connectionString.DBName);

            sql += $" WHERE A.[USER_CODE] = '{userName?.Replace("'", "''")}' ";

            if (connectionString.IsHana())
            {
                sql = ReplaceForHana(sql);
            }

            return SqlDialect.Get<UsuarioDoSap>(sql, connectionString, reader => DataReaderToUsuarioDoSap(reader)).FirstOrDefault();
        }

        public List<UsuarioDoSap> ObterUsuariosDoSap()
        {
            List<UsuarioDoSap> resultado = new List<UsuarioDoSap>();
            var connectionString = _dbConnectionString;
            // Produces a quoted, comma-separated list such as 'B1i', 'Workflow', 'Support',
            // 'AlertSvc' for the NOT IN clause.
            var user_code_clausule = string.Join(", ", USUARIOS_IGNORADOS.Select(x => $"'{x}'"));
            var sql = QUERY_USUARIO.Replace("{0}", connectionString.DBName).Replace("{1}", connectionString.DBName);

            sql += "WHERE A.[USER_CODE] NOT IN(" + user_code_clausule + "); ";

            if (connectionString.IsHana())
            {
                sql = ReplaceForHana(sql);
            }

            // Copies the rows into a new list, so the caller gets a materialized result.
            resultado.AddRange(SqlDialect.Get<UsuarioDoSap>(sql, connectionString, reader => DataReaderToUsuarioDoSap(reader)));

            return resultado;
        }

        /// <summary>
        /// TOP 1 and FirstOrDefault yield at most one detail. The inner joins drop a company with
        /// no matching address or county row, and in that case null is returned.
        /// </summary>
        public DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema ObterDadosDaMatriz()
        {
            var resultado = new List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>();
            var connectionString = _dbConnectionString;

            var sql = $@"SELECT TOP 1 
	                    [OADM].[TaxIdNum] as ""CNPJ"", 
	                    [OCNT].[Name] as ""MUNICIPIO"", 
	                    [ADM1].[State] as ""UF"", 
	                    [OADM].[CompnyName] as ""COMPANYNAME""
                        FROM [{connectionString.DBName}].[DBO].[OADM]
	                        INNER JOIN [{connectionString.DBName}].[DBO].[ADM1] ON [ADM1].[Code] = [OADM].[Code] 
	                        INNER JOIN [{connectionString.DBName}].[DBO].[OCNT] ON [OCNT].[Code] = [ADM1].[County];";

            if (connectionString.IsHana())
            {
                sql = ReplaceForHana(sql);
                resultado.AddRange(SqlDialect.Get<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>(sql, _dbConnectionString, reader => DataReaderToDetalhesDosDados(reader)));
            }
            else
            {
                resultado.AddRange(SqlDialect.Get<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>(sql, connectionString, reader => DataReaderToDetalhesDosDados(reader)));
            }

            // The tag is set after mapping because the mapper does not know which query produced a
            // row.
            resultado.ForEach(x => x.TipoDeDado = OADM);

            return resultado.FirstOrDefault();
        }

        /// <summary>
        /// Returns one detail per branch that has a matching county, or an empty list. It never
        /// returns null, which ObtencaoDeDadosPadrao relies on when it calls Any().
        /// </summary>
        public List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema> ObterDadosDasFiliais()
        {
            var resultado = new List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>();
            var connectionString = _dbConnectionString;

            var sql = $@"SELECT  
	                        [OBPL].[TaxIdNum] as ""CNPJ"", 
	                        [OCNT].[Name] as ""MUNICIPIO"",
	                        [OBPL].[State] as ""UF"", 
	                        [OBPL].[BPLName] as ""BRANCHNAME""
	                        FROM [{connectionString.DBName}].[DBO].[OBPL]
		                        INNER JOIN [{connectionString.DBName}].[DBO].[OCNT] ON [OCNT].[Code] = [OBPL].[County];";

            if (connectionString.IsHana())
            {
                sql = ReplaceForHana(sql);
                resultado.AddRange(SqlDialect.Get<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>(sql, _dbConnectionString, reader => DataReaderToDetalhesDosDados(reader)));
            }
            else
            {
                resultado.AddRange(SqlDialect.Get<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>(sql, connectionString, reader => DataReaderToDetalhesDosDados(reader)));
            }

            resultado.ForEach(x => x.TipoDeDado = OBPL);

            return resultado;
        }

        public List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema> ObterDadosDasEntidades()
        {
            var resultado = new List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>();
            var connection = _dbConnectionString;

            // On HANA, only the table inside the schema is checked.
            if (connection.IsHana() && !TableExistHana(BASE_DO_TAXONE, ENTIDADE))
            {
                // Se não tiver a tabela de entidades no HANA retorna lista vazia.
                return new List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>();

            }
            else if (!connection.IsHana() && (!DBExistSql(BASE_DO_TAXONE) || !TableExistSql(BASE_DO_TAXONE, ENTIDADE)))
            {
                // Se o TaxOne não estiver instalado retorna vazio
                return new List<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>();
            }

            // The entity's Municipio is cast to NVARCHAR to join on the county code. Rows with a
            // null or empty CNPJ are skipped, as are rows belonging to other company databases.
            var sql = $@"SELECT  
	                        [Entidade].[CNPJ],
	                        [Entidade].[RazaoSocial] as ""RAZAOSOCIAL"",
	                        [Entidade].[NomeFantasia] as ""NOMEFANTASIA"",
	                        [Entidade].[UF],
	                        [OCNT].[Name] as ""MUNICIPIO""
	                        FROM [SBO_TaxOne].[DBO].[Entidade]
		                        INNER JOIN [{connection.DBName}].[DBO].[OCNT] ON [OCNT].[Code] = CAST([Entidade].[Municipio] AS NVARCHAR)
		                        WHERE 
			                        [Entidade].[CNPJ] IS NOT NULL AND 
			                        [Entidade].[CNPJ] != '' AND
			                        [Entidade].[CompanyDb] = N'{connection.DBName}';";

            if (connection.IsHana())
            {
                sql = ReplaceForHana(sql);
                resultado.AddRange(SqlDialect.Get<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>(sql, _dbConnectionString, reader => DataReaderToDetalhesDosDados(reader)));
            }
            else
            {
                resultado.AddRange(SqlDialect.Get<DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema>(sql, connection, reader => DataReaderToDetalhesDosDados(reader)));
            }

            // Every returned row is tagged Entidade, whichever database it was read from.
            resultado.ForEach(x => x.TipoDeDado = ENTIDADE);

            return resultado;
        }

        /// <summary>
        /// Counts users outside the ignored list. The result always has ContagemDeUsuarios set and
        /// no Cnpj.
        /// </summary>
        public DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema ObterContagemDeUsuarios()
        {
            var connectionString = _dbConnectionString;
            var user_code_clausule = string.Join(", ", USUARIOS_IGNORADOS.Select(x => $"'{x}'"));
            var sql = $"SELECT COUNT(*) as CONTAGEM FROM [{connectionString.DBName}].[DBO].[OUSR] WHERE [OUSR].[USER_CODE] NOT IN (" + user_code_clausule + ");";

            var usuariosAtivos = 0;

            if (connectionString.IsHana())
            {
                sql = ReplaceForHana(sql);
                // The HANA count arrives as long and is converted to int through its string form.
                // A value above int.MaxValue would throw.
                usuariosAtivos = int.Parse(SqlDialect.ExecuteScalar<long>(sql, connectionString).ToString());
            }
            else
            {
                // SQL Server returns COUNT(*) as int, so no conversion is needed.
                usuariosAtivos = SqlDialect.ExecuteScalar<int>(sql, connectionString);
            }

            return new DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema { TipoDeDado = CONTAGEM_DE_USUARIOS, ContagemDeUsuarios = usuariosAtivos };
        }

        /// <summary>
        /// Looks the name up in the server's database list and is used only on the SQL Server path.
        /// The name is interpolated directly into the SQL.
        /// </summary>
        private bool DBExistSql(string name)
        {
            var connectionString = _dbConnectionString;

            string sql = $@"SELECT COUNT(*) FROM [MASTER].[SYS].[DATABASES] 
                                      WHERE NAME = N'{name}'";

            return SqlDialect.ExecuteScalar<int>(sql, connectionString) > 0;
        }

        /// <summary>
        /// Releases only the repository created in the constructor. The extraction service assigned
        /// from outside is not touched.
        /// </summary>
        public void Dispose()
        {
            _systemDatasRepository.Dispose();
        }
    }
}
