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
        private DbTransaction _transaction;
        private CommandType _commandType = CommandType.Text;

        public SqlServerCommand()
        {
        }

        public SqlServerCommand(string commandText, SqlServerConnection connection = null)
        {
            CommandText = commandText;
            _connection = connection;
        }

        /// <summary>The T-SQL as the caller wrote it.</summary>
        public override string CommandText { get; set; } = string.Empty;

        public override int CommandTimeout
        {
            get => _inner.CommandTimeout;
            set => _inner.CommandTimeout = value;
        }

        public override CommandType CommandType
        {
            get => _commandType;
            set
            {
                if (value != CommandType.Text)
                    throw new NotSupportedException("The SQL Server stand-in runs text commands only.");
                _commandType = value;
            }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get => _connection;
            set
            {
                if (value != null && !(value is SqlServerConnection))
                    throw new ArgumentException("The connection must come from the SQL Server stand-in.", nameof(value));
                _connection = (SqlServerConnection)value;
            }
        }

        protected override DbParameterCollection DbParameterCollection => _inner.Parameters;

        protected override DbTransaction DbTransaction
        {
            get => _transaction;
            set => _transaction = value;
        }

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
            var connection = _connection?.Inner
                ?? throw new InvalidOperationException("The command needs an open SQL Server stand-in connection.");
            _inner.Connection = connection;
            _inner.Transaction = _transaction as SqliteTransaction;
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
