// Stand-in for Microsoft SQL Server (the SAP Business One company database server): the ADO.NET
// provider factory an add-on registers in its App.config under the invariant name
// "SqlServerStandIn", type "SqlServerStandIn.SqlServerFactory, Stubs". Its connections take
// "Data Source=<folder>" and serve every database of that folder (<name>.db, made from
// <name>.sql when missing) through SQLite, rewriting the T-SQL the library sends.
using System.Data.Common;

namespace SqlServerStandIn
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        /// <summary>Read by DbProviderFactories.GetFactory.</summary>
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        private SqlServerFactory()
        {
        }

        public override DbConnection CreateConnection() => new SqlServerConnection();
    }
}
