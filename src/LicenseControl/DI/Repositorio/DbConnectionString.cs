using System.Text.RegularExpressions;
using LicenseControl.DI.Enums;

namespace LicenseControl.DI.Repositorio
{
    /// <summary>
    /// Where the company database lives: its server type, its name, and the connection string with
    /// the invariant name of the ADO.NET provider that opens it.
    /// </summary>
    public class DbConnectionString
    {
        public DbConnectionString(DbServerType serverType, string dbName, string connectionString, string providerName)
        {
            ServerType = serverType;
            DBName = dbName;
            ConnectionString = connectionString;
            ProviderName = providerName;
        }

        public DbServerType ServerType { get; }
        public string DBName { get; }
        public string ConnectionString { get; }
        public string ProviderName { get; }

        public bool IsHana()
        {
            return ServerType == DbServerType.Hana;
        }

        /// <summary>
        /// Turns [db]..[table] and [db].[dbo].[table] into HANA's "db"."table".
        /// </summary>
        public string ReplaceForHana(string sql)
        {
            return Regex.Replace(Regex.Replace(sql, @"\]\.(\[dbo\])?\.\[", "].[", RegexOptions.IgnoreCase), @"\[|\]", "\"");
        }
    }
}
