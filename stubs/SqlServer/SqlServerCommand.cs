// Stand-in for Microsoft SQL Server (the SAP Business One company database server): a command
// that keeps the T-SQL it is given, rewrites it into SQLite's dialect when it runs (see
// TSqlRewriter) and hands it, with its @name parameters, to a Mono.Data.Sqlite command on the
// connection's SQLite connection.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqlServerCommand : DbCommand
    {
        private readonly SqliteCommand _inner = new SqliteCommand();
        private SqlServerConnection _connection;

        /// <summary>The T-SQL as the caller wrote it.</summary>
        public override string CommandText { get; set; } = string.Empty;

        public override int CommandTimeout
        {
            get => _inner.CommandTimeout;
            set => _inner.CommandTimeout = value;
        }

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get => _connection;
            set => _connection = (SqlServerConnection)value;
        }

        protected override DbParameterCollection DbParameterCollection => _inner.Parameters;

        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel() => _inner.Cancel();

        protected override DbParameter CreateDbParameter() => _inner.CreateParameter();

        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();

        public override object ExecuteScalar() => Ready().ExecuteScalar();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ready().ExecuteReader(behavior);

        /// <summary>Points the SQLite command at the open connection with the rewritten text.</summary>
        private SqliteCommand Ready()
        {
            var connection = _connection.Inner;
            _inner.Connection = connection;
            _inner.CommandText = TSqlRewriter.Rewrite(CommandText, connection);
            return _inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
