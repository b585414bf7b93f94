/*
 * Maps one row of the license table and writes it through Add (insert) or Update. Both build SQL
 * from the FieldsName column constants and the DBName and TableName values set through the
 * constructors and SetPrefix. Both writes start from a SQL Server style query. When the connection
 * is Hana, they pass it through ReplaceForHana and swap each named parameter for a positional ?.
 * Parameter values come from one shared builder, so the order in which it adds them must match the
 * column order of both queries. LastCheckDate keeps its date in LastCheck as a string run through
 * BasicEncrypt.
 */
using LicenseControl.DI.Repositorio;
using LicenseControl.DI.Repositories;
using LicenseControlLib.Models;
using System;
using System.Data;

namespace LicenseControlLib
{
    public class License
    {
        /// <summary>
        /// Database part of the [DBName]..[TableName] name in both queries; only the string
        /// constructor assigns it.
        /// </summary>
        public string DBName { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// Leaves DBName null, so it has to be assigned before Add or Update is called.
        /// </summary>
        public License()
        {
            TableName = Definition.TableName;
        }

        public License(string dbName) : this()
        {
            DBName = dbName;
            TableName = Definition.TableName;
        }

        /// <summary>
        /// Prepends the prefix and an underscore, and null or empty keeps the current name. Calls
        /// stack: from the default name, SetPrefix("A") gives A_License and a later SetPrefix("B")
        /// gives B_A_License.
        /// </summary>
        public void SetPrefix(string prefix)
        {
            TableName = string.IsNullOrEmpty(prefix) ? TableName : prefix + "_" + TableName;
        }

        public int Id { get; set; }
        public DateTime DateAdd { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string LicenceKey { get; set; }
        public string ProductName { get; set; }
        public string HashLicenseId { get; set; }
        public string LastCheck { get; set; }
        public string CnpjDataCheck { get; set; }
        /// <summary>
        /// The getter runs LastCheck through BasicEncrypt.DecryptString, treating null as empty,
        /// then trims and parses the result; any text that does not parse gives DateTime.MinValue.
        /// The setter stores value.ToString(), so formatting and parsing both use the current
        /// culture and the round trip depends on it staying the same; the default format also drops
        /// fractions of a second.
        /// </summary>
        public DateTime LastCheckDate
        {
            get
            {
                DateTime date;
                if (DateTime.TryParse(BasicEncrypt.DecryptString(LastCheck ?? string.Empty)?.Trim(),out date))
                {
                    return date;
                }
                return DateTime.MinValue;
            }
            set
            {
                LastCheck = BasicEncrypt.EncryptString(value.ToString());
            }
        }

        public void Add(DbConnectionString dbConnectionString)
        {
            string query = $"INSERT INTO [{DBName}]..[{TableName}] ([{FieldsName.DateAdd}],[{FieldsName.UserName}],[{FieldsName.MachineName}],[{FieldsName.LicenseKey}],[{FieldsName.ProductName}],[{FieldsName.HashLicenseId}],[{FieldsName.LastCheck}],[{FieldsName.CnpjDataCheck}]) VALUES(@{FieldsName.DateAdd},@{FieldsName.UserName},@{FieldsName.MachineName},@{FieldsName.LicenseKey},@{FieldsName.ProductName},@{FieldsName.HashLicenseId},@{FieldsName.LastCheck},@{FieldsName.CnpjDataCheck})";

            // For Hana every @name placeholder becomes ?, so values bind by position and the
            // builder's parameter order must follow the column list exactly.
            if (dbConnectionString.IsHana())
            {
                query = dbConnectionString.ReplaceForHana(query);
                query = query
                    .Replace($"@{FieldsName.DateAdd}", $"?")
                    .Replace($"@{FieldsName.UserName}", $"?")
                    .Replace($"@{FieldsName.MachineName}", $"?")
                    .Replace($"@{FieldsName.LicenseKey}", $"?")
                    .Replace($"@{FieldsName.ProductName}", $"?")
                    .Replace($"@{FieldsName.HashLicenseId}", $"?")
                    .Replace($"@{FieldsName.LastCheck}", $"?")
                    .Replace($"@{FieldsName.CnpjDataCheck}", $"?");
            }

            SqlDialect.ExecuteSql(query, dbConnectionString, ObterDefinicaoDosParametrosDaQuery());
        }

        /// <summary>
        /// Returns a callback that adds one parameter per column to a command, in the same order as
        /// the column lists in Add and Update; withId appends Id last, matching the WHERE clause
        /// that ends the Update query.
        /// </summary>
        private Action<IDbCommand> ObterDefinicaoDosParametrosDaQuery(bool withId = false)
        {
            return (command) =>
            {
                AdicionarNovoParametro(command, FieldsName.DateAdd, DbType.DateTime, DateAdd);
                // UserName goes as a fixed-length string of size 50 while the other text columns
                // use variable length; DateAdd and CnpjDataCheck get no size.
                AdicionarNovoParametro(command, FieldsName.UserName, DbType.StringFixedLength, UserName, 50);
                AdicionarNovoParametro(command, FieldsName.MachineName, DbType.String, MachineName, 400);
                AdicionarNovoParametro(command, FieldsName.LicenseKey, DbType.String, LicenceKey, 4000);
                AdicionarNovoParametro(command, FieldsName.ProductName, DbType.String, ProductName, 4000);
                AdicionarNovoParametro(command, FieldsName.HashLicenseId, DbType.String, HashLicenseId, 4000);
                AdicionarNovoParametro(command, FieldsName.LastCheck, DbType.String, LastCheck, 4000);
                AdicionarNovoParametro(command, FieldsName.CnpjDataCheck, DbType.String, CnpjDataCheck);
                if (withId)
                {
                    AdicionarNovoParametro(command, FieldsName.Id, DbType.Int32, Id);
                }
            };
        }

        private void AdicionarNovoParametro(IDbCommand command, string name, DbType type, object value, int? size = null)
        {
            var parametro = command.CreateParameter();
            parametro.ParameterName = $"@{name}";
            parametro.DbType = type;
            parametro.Value = value == null ? DBNull.Value : value;

            if (size != null)
            {
                parametro.Size = (int)size;
            }
            command.Parameters.Add(parametro);
        }

        /// <summary>
        /// Overwrites every column of the row whose Id equals this Id, so Id must be set; it is
        /// bound last, after the eight SET values.
        /// </summary>
        public void Update(DbConnectionString dbConnectionString)
        {
            string query = $@"UPDATE [{DBName}]..[{TableName}] SET [{FieldsName.DateAdd}]=@{FieldsName.DateAdd},[{FieldsName.UserName}]=@{FieldsName.UserName},[{FieldsName.MachineName}]=@{FieldsName.MachineName},[{FieldsName.LicenseKey}]=@{FieldsName.LicenseKey},[{FieldsName.ProductName}]=@{FieldsName.ProductName},[{FieldsName.HashLicenseId}]=@{FieldsName.HashLicenseId},[{FieldsName.LastCheck}]=@{FieldsName.LastCheck},[{FieldsName.CnpjDataCheck}]=@{FieldsName.CnpjDataCheck} WHERE [{FieldsName.Id}]=@{FieldsName.Id}";

            if (dbConnectionString.IsHana())
            {
                query = dbConnectionString.ReplaceForHana(query);
                query = query
                    .Replace($"@{FieldsName.DateAdd}", $"?")
                    .Replace($"@{FieldsName.UserName}", $"?")
                    .Replace($"@{FieldsName.MachineName}", $"?")
                    .Replace($"@{FieldsName.LicenseKey}", $"?")
                    .Replace($"@{FieldsName.ProductName}", $"?")
                    .Replace($"@{FieldsName.HashLicenseId}", $"?")
                    .Replace($"@{FieldsName.LastCheck}", $"?")
                    .Replace($"@{FieldsName.CnpjDataCheck}", $"?")
                    .Replace($"@{FieldsName.Id}", $"?");
            }
            SqlDialect.ExecuteSql(query, dbConnectionString, ObterDefinicaoDosParametrosDaQuery(true));
        }

        /// <summary>
        /// Default table name, copied into TableName by the constructors before any prefix is
        /// added.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "License";
        }

        /// <summary>
        /// Column names used both as bracketed identifiers and, with @ in front, as parameter
        /// names.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DateAdd = "DateAdd";
            public static readonly string UserName = "UserName";
            public static readonly string MachineName = "MachineName";
            public static readonly string LicenseKey = "LicenseKey";
            public static readonly string ProductName = "ProductName";
            public static readonly string HashLicenseId = "HashLicenseId";
            public static readonly string LastCheck = "LastCheck";
            public static readonly string CnpjDataCheck = "CnpjDataCheck";
        }

        /// <summary>
        /// Display labels for the same columns, one for each FieldsName entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DateAdd = "Data Criação";
            public static readonly string UserName = "UserName";
            public static readonly string MachineName = "MachineName";
            public static readonly string LicenseKey = "LicenseKey";
            public static readonly string ProductName = "Nome do Produto";
            public static readonly string HashLicenseId = "Hash id da licença no plugin";
            public static readonly string LastCheck = "Ultima verificação";
            public static readonly string CnpjDataCheck = "Verificação de dados Cnpj";
        }
    }
}
