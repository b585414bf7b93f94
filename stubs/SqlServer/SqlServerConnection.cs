// Stand-in for Microsoft SQL Server (the SAP Business One company database server): a connection
// whose "Data Source" is a folder of databases. Opening it opens an in-memory SQLite connection
// (Mono.Data.Sqlite over the system's libsqlite3) and ATTACHes every <name>.db of the folder under
// its own name (names may hold dots, e.g. SLDModel.SLDData), first making <name>.db from the
// script <name>.sql beside it when the .db is missing.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqlServerConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        private SqliteConnection _inner;

        /// <summary>The open SQLite connection the commands run on; null while closed.</summary>
        internal SqliteConnection Inner => _inner;

        public override string ConnectionString
        {
            get => _connectionString;
            set => _connectionString = value ?? string.Empty;
        }

        /// <summary>The folder named by "Data Source" (also accepted: "DataSource", "Server").</summary>
        public override string DataSource
        {
            get => new DbConnectionStringBuilder { ConnectionString = _connectionString }["Data Source"].ToString();
        }

        public override string Database => "master";

        public override string ServerVersion => _inner.ServerVersion;

        public override ConnectionState State => _inner == null ? ConnectionState.Closed : ConnectionState.Open;

        protected override DbProviderFactory DbProviderFactory => SqlServerFactory.Instance;

        public override void Open()
        {
            var folder = DataSource;
            var connection = new SqliteConnection("Data Source=:memory:");
            try
            {
                connection.Open();
                foreach (var script in Directory.GetFiles(folder, "*.sql"))
                    CreateDatabaseIfMissing(script);

                foreach (var file in Directory.GetFiles(folder, "*.db"))
                {
                    using (var attach = connection.CreateCommand())
                    {
                        attach.CommandText = $"ATTACH DATABASE @file AS {TSqlRewriter.QuoteName(Path.GetFileNameWithoutExtension(file))}";
                        attach.Parameters.Add(new SqliteParameter("@file", Path.GetFullPath(file)));
                        attach.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            _inner = connection;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        /// <summary>
        /// Makes <name>.db by running the script <name>.sql.
        /// </summary>
        private static void CreateDatabaseIfMissing(string scriptPath)
        {
            var dbPath = Path.ChangeExtension(scriptPath, ".db");
            if (File.Exists(dbPath))
                return;

            var builder = new SqliteConnectionStringBuilder { DataSource = dbPath };
            using (var connection = new SqliteConnection(builder.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = File.ReadAllText(scriptPath);
                    command.ExecuteNonQuery();
                }
            }
        }

        public override void Close()
        {
            if (_inner == null)
                return;
            _inner.Dispose();
            _inner = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand() => new SqlServerCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
