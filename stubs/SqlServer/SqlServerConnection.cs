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

        public SqlServerConnection()
        {
        }

        public SqlServerConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>The open SQLite connection the commands run on; null while closed.</summary>
        internal SqliteConnection Inner => _inner;

        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                if (_inner != null)
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                _connectionString = value ?? string.Empty;
            }
        }

        /// <summary>The folder named by "Data Source" (also accepted: "DataSource", "Server").</summary>
        public override string DataSource
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
                foreach (var key in new[] { "Data Source", "DataSource", "Server" })
                {
                    if (builder.TryGetValue(key, out var value) && !string.IsNullOrWhiteSpace(value?.ToString()))
                        return value.ToString();
                }
                return string.Empty;
            }
        }

        public override string Database => "master";

        public override string ServerVersion => OpenInner().ServerVersion;

        public override ConnectionState State => _inner == null ? ConnectionState.Closed : ConnectionState.Open;

        protected override DbProviderFactory DbProviderFactory => SqlServerFactory.Instance;

        public override void Open()
        {
            if (_inner != null)
                throw new InvalidOperationException("The connection is already open.");

            var folder = DataSource;
            if (string.IsNullOrWhiteSpace(folder))
                throw new InvalidOperationException("The connection string needs \"Data Source=<folder of databases>\".");
            if (!Directory.Exists(folder))
                throw new DirectoryNotFoundException($"Database folder not found: {folder}");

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
        /// Runs the script into a temporary file and moves it into place, so another process opening
        /// the same folder at the same time never sees a half-made database.
        /// </summary>
        private static void CreateDatabaseIfMissing(string scriptPath)
        {
            var dbPath = Path.ChangeExtension(scriptPath, ".db");
            if (File.Exists(dbPath))
                return;

            var tempPath = dbPath + ".tmp-" + Guid.NewGuid().ToString("N");
            try
            {
                var builder = new SqliteConnectionStringBuilder { DataSource = tempPath };
                using (var connection = new SqliteConnection(builder.ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = File.ReadAllText(scriptPath);
                        command.ExecuteNonQuery();
                        transaction.Commit();
                    }
                }

                try
                {
                    File.Move(tempPath, dbPath);
                }
                catch (IOException) when (File.Exists(dbPath))
                {
                    // Another connection made it first.
                }
            }
            finally
            {
                if (File.Exists(tempPath))
                    File.Delete(tempPath);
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

        /// <summary>Every database is reachable by its three-part name, so there is nothing to switch.</summary>
        public override void ChangeDatabase(string databaseName)
        {
            OpenInner();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            var connection = OpenInner();
            return isolationLevel == IsolationLevel.Unspecified
                ? connection.BeginTransaction()
                : connection.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand() => new SqlServerCommand { Connection = this };

        private SqliteConnection OpenInner()
        {
            return _inner ?? throw new InvalidOperationException("The connection is not open.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
