// Stand-in for Microsoft SQL Server (the SAP Business One company database server): turns the
// T-SQL that LicenseControlLib sends into SQLite's dialect. It only rewrites: every answer,
// including the catalogue views (sys.tables, sys.columns, sys.databases,
// INFORMATION_SCHEMA.TABLE_CONSTRAINTS), comes from what the attached SQLite files hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    internal static class TSqlRewriter
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        /// <summary>A bracketed database name, e.g. [SLDModel.SLDData].</summary>
        private const string Db = @"\[(?<db>[^\]]+)\]";

        /// <summary>A catalogue word written bracketed or bare: [SYS] or SYS.</summary>
        private static string Word(string word) => $@"(?:\[{word}\]|{word}(?!\w))";

        private static readonly string SysColumns = $@"{Db}\.{Word("SYS")}\.{Word("COLUMNS")}";
        private static readonly string SysTables = $@"{Db}\.{Word("SYS")}\.{Word("TABLES")}";
        private static readonly string SysDatabases = $@"(?:{Word("MASTER")}\.)?{Word("SYS")}\.{Word("DATABASES")}";
        private static readonly string TableConstraints = $@"(?:{Db}\.)?{Word("INFORMATION_SCHEMA")}\.{Word("TABLE_CONSTRAINTS")}";

        /// <summary>OBJECT_ID('db..table') or OBJECT_ID('db.dbo.table'); the database name may hold dots.</summary>
        private static readonly Regex ObjectId = new Regex(@"OBJECT_ID\s*\(\s*N?'(?<db>[^']+?)\.(?:dbo)?\.(?<table>[^'.]+)'\s*\)", Options);

        /// <summary>Plain replacements, applied in this order after the catalogue views.</summary>
        private static readonly (Regex Pattern, string Replacement)[] Replacements =
        {
            // N'...' -> '...' (string literals are matched whole, so an N inside one is left alone).
            (new Regex(@"(?<!\w)N(?<lit>'(?:[^']|'')*')|(?<lit>'(?:[^']|'')*')", Options), "${lit}"),
            (new Regex(@"\bSERVERPROPERTY\s*\(\s*'productversion'\s*\)", Options), "sqlite_version()"),
            (new Regex(@"\bGETDATE\s*\(\s*\)", Options), "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')"),
            // [db]..[t], [db].[dbo].[t] -> "db"."t"
            (new Regex(Db + @"\s*\.\s*(?:\[dbo\]|dbo)?\s*\.\s*\[(?<t>[^\]]+)\]", Options), "\"${db}\".\"${t}\""),
            // DELETE [db].[dbo].[t] where ... -> DELETE FROM ...
            (new Regex(@"\bDELETE\s+(?!FROM\b)", Options), "DELETE FROM "),
            (new Regex(@"\b(?<type>n?varchar|varbinary)\s*\(\s*max\s*\)", Options), "${type}"),
        };

        private static readonly Regex Top = new Regex(@"\bSELECT\s+TOP\s*\(?\s*(?<n>\d+)\s*\)?\s+", Options);

        private static readonly Regex CreateOrAlterTable = new Regex(@"^\s*(?:CREATE|ALTER)\s+TABLE\b", Options);

        /// <summary>CREATE TABLE options SQLite has no use for, removed in this order.</summary>
        private static readonly Regex[] TableOptions =
        {
            new Regex(@"\s*\bWITH\s*\([^()]*\)", Options),
            new Regex(@"\s*\bON\s+(?:\[PRIMARY\]|PRIMARY\b(?!\s+KEY))", Options),
        };

        /// <summary>A single-column primary key written as a table constraint.</summary>
        private static readonly Regex PrimaryKeyConstraint = new Regex(
            @",?\s*\bCONSTRAINT\s+\[(?<name>[^\]]+)\]\s+PRIMARY\s+KEY\s*(?:(?:NON)?CLUSTERED\s*)?\(\s*\[(?<col>[^\]]+)\]\s*(?:ASC)?\s*\)", Options);

        /// <summary>T-SQL lets a table constraint follow the last column without a comma.</summary>
        private static readonly Regex ConstraintWithoutComma = new Regex(
            @"(?<=[^\s,(])(?<ws>\s+)(?=CONSTRAINT\s+\S+\s+(?:PRIMARY\s+KEY|UNIQUE|FOREIGN\s+KEY)\s*(?:(?:NON)?CLUSTERED\s*)?\()", Options);

        private static readonly Regex Clustered = new Regex(@"\s+(?:NON)?CLUSTERED\b", Options);

        private static readonly Regex Identity = new Regex(@"\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", Options);

        /// <summary>[Name] [nvarchar](50) -> [Name] nvarchar(50)</summary>
        private static readonly Regex BracketedType = new Regex(@"(?<col>\[[^\]]+\]\s+)\[(?<type>\w+)\]", Options);

        /// <summary>The constraint name of a primary key in the CREATE TABLE text SQLite keeps.</summary>
        private static readonly Regex DeclaredPrimaryKeyName = new Regex(
            "\\bCONSTRAINT\\s+(?:\"(?<n>(?:[^\"]|\"\")+)\"|\\[(?<n>[^\\]]+)\\]|`(?<n>[^`]+)`|(?<n>\\w+))\\s+PRIMARY\\s+KEY", Options);

        public static string Rewrite(string sql, SqliteConnection connection)
        {
            if (string.IsNullOrWhiteSpace(sql))
                return sql;

            // Catalogue views, answered from the SQLite files.
            sql = ReplaceView(sql, SysColumns, "COLUMNS", m =>
                $"SELECT c.name AS NAME, t.rowid AS OBJECT_ID FROM {QuoteName(m.Groups["db"].Value)}.sqlite_master AS t " +
                $"JOIN pragma_table_info(t.name, {Literal(m.Groups["db"].Value)}) AS c " +
                "WHERE t.type = 'table' AND t.name NOT LIKE 'sqlite\\_%' ESCAPE '\\'");
            sql = ReplaceView(sql, SysTables, "TABLES", m =>
                $"SELECT name AS NAME, rowid AS OBJECT_ID FROM {QuoteName(m.Groups["db"].Value)}.sqlite_master " +
                "WHERE type = 'table' AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\'");
            sql = ReplaceView(sql, SysDatabases, "DATABASES", m =>
                "SELECT name AS NAME FROM pragma_database_list WHERE name NOT IN ('main', 'temp')");
            sql = ReplaceView(sql, TableConstraints, "TABLE_CONSTRAINTS", m =>
                PrimaryKeyConstraints(connection, m.Groups["db"].Success ? m.Groups["db"].Value : null));
            if (ObjectId.IsMatch(sql))
            {
                var attached = AttachedDatabases(connection);
                sql = ObjectId.Replace(sql, m => attached.Contains(m.Groups["db"].Value, StringComparer.OrdinalIgnoreCase)
                    ? $"(SELECT rowid FROM {QuoteName(m.Groups["db"].Value)}.sqlite_master WHERE type = 'table' AND name = {Literal(m.Groups["table"].Value)})"
                    : "NULL");
            }

            if (CreateOrAlterTable.IsMatch(sql))
                sql = RewriteTableDefinition(sql);

            foreach (var (pattern, replacement) in Replacements)
                sql = pattern.Replace(sql, replacement);

            // SELECT TOP n ... -> SELECT ... LIMIT n
            var top = Top.Match(sql);
            if (top.Success)
                sql = Top.Replace(sql, "SELECT ", 1).TrimEnd().TrimEnd(';').TrimEnd() + " LIMIT " + top.Groups["n"].Value;

            return sql;
        }

        /// <summary>
        /// In a FROM or JOIN the view becomes a subquery named after it; elsewhere, as in
        /// [db].[SYS].[COLUMNS].NAME, only that name is left.
        /// </summary>
        private static string ReplaceView(string sql, string view, string alias, Func<Match, string> subquery)
        {
            sql = Regex.Replace(sql, $@"(?<=\b(?:FROM|JOIN)\s+){view}", m => $"({subquery(m)}) AS {QuoteName(alias)}", Options);
            return Regex.Replace(sql, view, QuoteName(alias), Options);
        }

        private static string RewriteTableDefinition(string sql)
        {
            foreach (var option in TableOptions)
                sql = option.Replace(sql, string.Empty);

            // [Id] [int] IDENTITY(1,1) ... CONSTRAINT [PK_x] PRIMARY KEY ([Id] ASC)
            //   -> [Id] INTEGER CONSTRAINT "PK_x" PRIMARY KEY AUTOINCREMENT ...  (a rowid key)
            var key = PrimaryKeyConstraint.Match(sql);
            if (key.Success)
            {
                var identityColumn = new Regex(
                    @"(?<col>\[" + Regex.Escape(key.Groups["col"].Value) + @"\]\s+)\[?int\]?\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", Options);
                if (identityColumn.IsMatch(sql))
                {
                    sql = sql.Remove(key.Index, key.Length);
                    sql = identityColumn.Replace(sql,
                        m => m.Groups["col"].Value + "INTEGER CONSTRAINT " + QuoteName(key.Groups["name"].Value) + " PRIMARY KEY AUTOINCREMENT", 1);
                }
            }

            sql = ConstraintWithoutComma.Replace(sql, ",${ws}");
            sql = Clustered.Replace(sql, string.Empty);
            sql = Identity.Replace(sql, string.Empty);
            return BracketedType.Replace(sql, "${col}${type}");
        }

        /// <summary>
        /// INFORMATION_SCHEMA.TABLE_CONSTRAINTS rows for the primary keys the tables declare, as a
        /// SELECT of quoted literals (SQL Server's own name, PK__table, when the key has no name).
        /// </summary>
        private static string PrimaryKeyConstraints(SqliteConnection connection, string onlyDatabase)
        {
            const string columns = "CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME, TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_TYPE";
            var rows = new List<string>();
            foreach (var database in AttachedDatabases(connection))
            {
                if (onlyDatabase != null && !string.Equals(database, onlyDatabase, StringComparison.OrdinalIgnoreCase))
                    continue;

                using (var command = connection.CreateCommand())
                {
                    command.CommandText =
                        $"SELECT t.name, t.sql FROM {QuoteName(database)}.sqlite_master AS t " +
                        "WHERE t.type = 'table' AND t.name NOT LIKE 'sqlite\\_%' ESCAPE '\\' " +
                        $"AND EXISTS (SELECT 1 FROM pragma_table_info(t.name, {Literal(database)}) WHERE pk > 0)";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var table = reader.GetString(0);
                            var declared = DeclaredPrimaryKeyName.Match(reader.IsDBNull(1) ? string.Empty : reader.GetString(1));
                            var name = declared.Success ? declared.Groups["n"].Value.Replace("\"\"", "\"") : "PK__" + table;
                            rows.Add($"SELECT {Literal(database)}, 'dbo', {Literal(name)}, {Literal(database)}, 'dbo', {Literal(table)}, 'PRIMARY KEY'");
                        }
                    }
                }
            }

            var header = "SELECT " + string.Join(", ", columns.Split(',').Select(c => "NULL AS " + c.Trim()));
            return rows.Count == 0
                ? header + " WHERE 0"
                : $"SELECT * FROM ({header} WHERE 0 UNION ALL {string.Join(" UNION ALL ", rows)})";
        }

        private static List<string> AttachedDatabases(SqliteConnection connection)
        {
            var names = new List<string>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT name FROM pragma_database_list WHERE name NOT IN ('main', 'temp')";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                }
            }
            return names;
        }

        /// <summary>A name as a SQLite identifier: "name", with inner quotes doubled.</summary>
        internal static string QuoteName(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>A value as a SQLite string literal: 'value', with inner quotes doubled.</summary>
        private static string Literal(string value) => "'" + value.Replace("'", "''") + "'";
    }
}
