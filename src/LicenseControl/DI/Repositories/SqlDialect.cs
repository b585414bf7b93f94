/*
 * Every call goes through Run. Run creates a connection from the provider factory named in
 * DbConnectionString.ProviderName, opens it, runs one command and disposes both, so no connection
 * or transaction outlives a call. Of the public methods, only ExecuteSql and DbExits attach
 * parameters; ExecuteScalar and Get take finished SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using LicenseControl.DI.Repositorio;

namespace LicenseControl.DI.Repositories
{
    /// <summary>
    /// Runs SQL on the company database server through the provider its connection names; each
    /// call opens and closes its own connection.
    /// </summary>
    public static class SqlDialect
    {
        public static void ExecuteSql(string sql, DbConnectionString conn, Action<IDbCommand> parametros = null)
        {
            Run(sql, conn, command => command.ExecuteNonQuery(), parametros);
        }

        public static T ExecuteScalar<T>(string sql, DbConnectionString conn)
        {
            var value = Run(sql, conn, command => command.ExecuteScalar());
            // Worked example: COUNT(*) may arrive as different integer types depending on the
            // provider, and Convert.ChangeType turns any of them into T. A null or DBNull result
            // gives default(T), which is 0 for int and null for string.
            return value == null || value is DBNull ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }

        public static List<T> Get<T>(string sql, DbConnectionString conn, Func<IDataReader, T> map)
        {
            return Run(sql, conn, command =>
            {
                var result = new List<T>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(map(reader));
                }
                return result;
            });
        }

        public static bool DbExits(DbConnectionString conn, string databaseName)
        {
            // The HANA text uses a positional ? marker and the SQL Server text the named @name; in
            // both cases a single parameter called @name is added, holding databaseName.
            var sql = conn.IsHana() ? "SELECT COUNT(*) FROM \"SYS\".\"SCHEMAS\" WHERE \"SCHEMA_NAME\" = ?"
                                    : "SELECT COUNT(*) FROM [MASTER].[SYS].[DATABASES] WHERE NAME = @name";
            var count = Run(sql, conn, command => command.ExecuteScalar(), command =>
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@name";
                parameter.Value = databaseName;
                command.Parameters.Add(parameter);
            });
            // ToInt64 accepts whichever integer type the provider returns; a null count converts
            // to 0, which gives false.
            return Convert.ToInt64(count) > 0;
        }

        /// <summary>
        /// Lets a map test for a column before reading it, since GetOrdinal throws on a missing
        /// name; the name match ignores case.
        /// </summary>
        public static bool HasColumn(this IDataReader reader, string columnName)
        {
            for (var i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), columnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private static T Run<T>(string sql, DbConnectionString conn, Func<IDbCommand, T> run, Action<IDbCommand> parametros = null)
        {
            // GetFactory throws ArgumentException when no provider with this invariant name is
            // registered.
            using (var connection = DbProviderFactories.GetFactory(conn.ProviderName).CreateConnection())
            {
                connection.ConnectionString = conn.ConnectionString;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // Parameters are added after CommandText is set and before the command runs.
                    parametros?.Invoke(command);
                    return run(command);
                }
            }
        }
    }
}
