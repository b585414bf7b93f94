/*
 * Reads identity rows from the OBPL table and the OADM table of one named database, on HANA or SQL
 * Server, and returns them as FilialDoSap lists. The public methods each run both private queries
 * against the same column, append the OADM rows after the OBPL rows, and then drop rows without a
 * document and collapse duplicates. The constructor's connection string decides the SQL dialect on
 * every call.
 */
using LicenseControl.DI.Repositorio;
using LicenseControl.DI.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LicenseControlLib.Models
{
    public class FilialDoSapServico
    {
        /// <summary>
        /// The {0} placeholder takes the escaped database name, used as a schema on HANA and as a
        /// database on SQL Server.
        /// </summary>
        private const string sqlTodosHana = @"SELECT ""BPLId"" AS ""Id"", ""BPLName"" AS ""Name"", ""RevOffice"" AS ""Cpf"", ""TaxIdNum"" AS ""Cnpj"", ""Country"" FROM ""{0}"".""OBPL""";
        private const string sqlTodosSqlServer = @"SELECT BPLId AS Id, BPLName AS Name, RevOffice AS Cpf, TaxIdNum AS Cnpj, Country FROM [{0}].[dbo].[OBPL]";

        /// <summary>
        /// The OADM queries return NULL for Id, so the company row is mapped with a null Id.
        /// </summary>
        private const string sqlOADMTodosHana = @"SELECT NULL AS ""Id"", ""CompnyName"" AS ""Name"", ""RevOffice"" AS ""Cpf"", ""TaxIdNum"" AS ""Cnpj"", ""Country"" FROM ""{0}"".""OADM""";
        private const string sqlOADMTodosSqlServer = @"SELECT NULL AS Id, CompnyName AS Name, RevOffice AS Cpf, TaxIdNum AS Cnpj, Country FROM [{0}].[dbo].[OADM]";

        /// <summary>
        /// The {0} placeholder takes the column name to filter on, such as RevOffice or TaxIdNum.
        /// </summary>
        private const string whereFieldHana = @"WHERE ""{0}"" IS NOT NULL";
        private const string whereFieldSql = @"WHERE {0} IS NOT NULL";

        private readonly string _databaseName;
        private readonly DbConnectionString _dbConnectionString;

        public FilialDoSapServico(string databaseName, DbConnectionString dbConnectionString)
        {
            _databaseName = databaseName;
            _dbConnectionString = dbConnectionString;
        }

        /// <summary>
        /// Doubles each double quote so the name stays inside the quoted identifier, and a null
        /// name becomes empty. For example, a"b becomes a""b.
        /// </summary>
        private string DatabaseNameHana()
        {
            return (_databaseName ?? string.Empty).Replace("\"", "\"\"");
        }

        /// <summary>
        /// Doubles each closing bracket so the name stays inside the bracketed identifier. For
        /// example, a]b becomes a]]b.
        /// </summary>
        private string DatabaseNameSqlServer()
        {
            return (_databaseName ?? string.Empty).Replace("]", "]]");
        }

        /// <summary>
        /// Picks the HANA or SQL Server text from IsHana, appends the filter, and maps each
        /// returned row through DataReaderToFilialDoSap.
        /// </summary>
        private List<FilialDoSap> ObterFiliais(string whereField)
        {
            var filiais = new List<FilialDoSap>();
            string sqlWhere;
            string sqlAll;

            if (_dbConnectionString.IsHana())
            {
                sqlWhere = String.Format(whereFieldHana, whereField);
                sqlAll = string.Format(sqlTodosHana, DatabaseNameHana());
                filiais.AddRange(SqlDialect.Get<FilialDoSap>(sqlAll + sqlWhere, _dbConnectionString, reader =>
                {
                    return DataReaderToFilialDoSap(reader);
                }));
            }
            else
            {
                sqlWhere = String.Format(whereFieldSql, whereField);
                sqlAll = string.Format(sqlTodosSqlServer, DatabaseNameSqlServer());
                filiais.AddRange(SqlDialect.Get<FilialDoSap>(sqlAll + sqlWhere, _dbConnectionString, reader =>
                {
                    return DataReaderToFilialDoSap(reader);
                }));
            }

            return filiais;
        }

        private List<FilialDoSap> ObterAdministracao(string whereField)
        {
            var filiais = new List<FilialDoSap>();
            string sqlWhere;
            string sqlAll;

            if (_dbConnectionString.IsHana())
            {
                sqlWhere = String.Format(whereFieldHana, whereField);
                sqlAll = string.Format(sqlOADMTodosHana, DatabaseNameHana());
                filiais.AddRange(SqlDialect.Get<FilialDoSap>(sqlAll + sqlWhere, _dbConnectionString, reader =>
                {
                    return DataReaderToFilialDoSap(reader);
                }));
            }
            else
            {
                sqlWhere = String.Format(whereFieldSql, whereField);
                sqlAll = string.Format(sqlOADMTodosSqlServer, DatabaseNameSqlServer());
                filiais.AddRange(SqlDialect.Get<FilialDoSap>(sqlAll + sqlWhere, _dbConnectionString, reader =>
                {
                    return DataReaderToFilialDoSap(reader);
                }));
            }

            return filiais;
        }

        public List<FilialDoSap> ObterPessoaFisica()
        {
            List<FilialDoSap> filiais = ObterFiliais("RevOffice");
            filiais.AddRange(ObterAdministracao("RevOffice"));

            // Empty CPFs are dropped. Because branches come first, a branch wins over the OADM row
            // with the same CPF.
            var pessoaFisica = filiais
                .Where(x => string.IsNullOrEmpty(x.Cpf) == false)
                .GroupBy(p => p.Cpf)
                .Select(g => g.FirstOrDefault())
                .ToList();

            return pessoaFisica;
        }
        public List<FilialDoSap> ObterPessoaJuridica()
        {
            List<FilialDoSap> filiais = ObterFiliais("TaxIdNum");
            filiais.AddRange(ObterAdministracao("TaxIdNum"));

            // Within each CNPJ group, this keeps the first row that has a Country. A group where
            // no row has a Country is dropped entirely. For example, rows (X, null) then (X, "BR")
            // keep the second row.
            var pessoaJuridica = filiais
                .Where(x => string.IsNullOrEmpty(x.Cnpj) == false)
                .GroupBy(p => p.Cnpj)
                .Select(g => g.FirstOrDefault(x => x.Country != null))
                .Where(x => x != null)
                .ToList();

            return pessoaJuridica;
        }

        /// <summary>
        /// The as casts turn DBNull or a mismatched type into null instead of throwing, which lets
        /// the NULL Id from OADM map to a null Id.
        /// </summary>
        private FilialDoSap DataReaderToFilialDoSap(System.Data.IDataReader reader)
        {
            return new FilialDoSap
            {
                Id = reader["Id"] as int?,
                Name = reader["Name"] as string,
                Cnpj = reader["Cnpj"] as string,
                Cpf = reader["Cpf"] as string,
                Country = reader["Country"] as string
            };

        }
    }
}
