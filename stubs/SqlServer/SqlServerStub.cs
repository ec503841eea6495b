// Stand-in for Microsoft.EntityFrameworkCore.SqlServer (no SQL Server here), built in its place with -p:Stubs=true.
// UseSqlServer keeps the database named by Database / Initial Catalog in the Sqlite file <name>.db
// (relative to the working directory) and, on the first connection of each context type to each
// file, creates every table or view the model maps as a plain table, adding any missing column.
using System.Collections.Concurrent;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Microsoft.EntityFrameworkCore;

public static class SqlServerStubExtensions
{
    public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder builder, string connectionString)
    {
        var csb = new DbConnectionStringBuilder { ConnectionString = connectionString };
        var name = (csb.TryGetValue("Database", out var db) ? db : csb.TryGetValue("Initial Catalog", out var ic) ? ic : null) as string;
        if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("SqlServer stub: the connection string names no Database / Initial Catalog.");
        return builder.UseSqlite(new SqliteConnectionStringBuilder { DataSource = Path.GetFullPath(name + ".db") }.ToString())
                      .AddInterceptors(SqliteSchemaInterceptor.Instance)
                      // SQL Server enlists in TransactionScope; Sqlite cannot, and EF throws by default. Run without it.
                      .ConfigureWarnings(w => w.Ignore(RelationalEventId.AmbientTransactionWarning));
    }

    public static DbContextOptionsBuilder<TContext> UseSqlServer<TContext>(this DbContextOptionsBuilder<TContext> builder, string connectionString)
        where TContext : DbContext
        => (DbContextOptionsBuilder<TContext>)((DbContextOptionsBuilder)builder).UseSqlServer(connectionString);
}

sealed class SqliteSchemaInterceptor : DbConnectionInterceptor
{
    public static readonly SqliteSchemaInterceptor Instance = new();
    internal static readonly ConcurrentDictionary<(string File, Type Context), bool> Done = new();

    public override void ConnectionOpened(DbConnection connection, ConnectionEndEventData eventData) => Ensure(connection, eventData.Context);

    public override Task ConnectionOpenedAsync(DbConnection connection, ConnectionEndEventData eventData, CancellationToken cancellationToken = default)
    { Ensure(connection, eventData.Context); return Task.CompletedTask; }

    static void Ensure(DbConnection connection, DbContext? context)
    {
        // string.Contains translates to instr(), case-sensitive in Sqlite; make it case-insensitive as under SQL Server's CI collation.
        ((SqliteConnection)connection).CreateFunction("instr", (string? s, string? f) => s == null || f == null ? (int?)null : s.IndexOf(f, StringComparison.OrdinalIgnoreCase) + 1, isDeterministic: true);
        if (context == null || Done.ContainsKey((connection.DataSource, context.GetType()))) return;
        lock (Done)
        {
            if (Done.ContainsKey((connection.DataSource, context.GetType()))) return;
            var model = context.Model.GetRelationalModel();
            foreach (var table in model.Tables.Cast<ITableBase>().Concat(model.Views))
            {
                var pk = (table as ITable)?.PrimaryKey?.Columns.Select(c => c.Name).ToList() ?? new List<string>();
                var cols = table.Columns.Select(c => (c.Name, Def: $"{Q(c.Name)} {StoreType(c, pk)}{Collate(c)}{(pk.Contains(c.Name) ? "" : Default(c))}")).ToList();
                Exec(connection, $"CREATE TABLE IF NOT EXISTS {Q(table.Name)} ({string.Join(", ", cols.Select(c => c.Def))}"
                                 + (pk.Count > 0 ? $", PRIMARY KEY ({string.Join(", ", pk.Select(Q))}))" : ")"));
                var have = Query(connection, $"SELECT name FROM pragma_table_info({Lit(table.Name)})");
                if (Query(connection, $"SELECT type FROM sqlite_master WHERE name = {Lit(table.Name)} COLLATE NOCASE").Contains("view")) continue; // a hand-made view: leave it
                foreach (var c in cols.Where(c => !have.Contains(c.Name)))
                    Exec(connection, $"ALTER TABLE {Q(table.Name)} ADD COLUMN {c.Def}");
            }
            Done[(connection.DataSource, context.GetType())] = true;
        }
    }

    // A lone integer key generated on add must be declared exactly INTEGER to alias the rowid (autoincrement).
    // Decimals stay TEXT as EF's Sqlite provider writes them: a decimal(p,s) column has NUMERIC affinity and would round them to REAL.
    // A decimal(p, 0) column has nothing to round: INTEGER reads it back as a whole number ("42", not "42.0"), as SQL Server does.
    static string StoreType(IColumnBase c, List<string> pk)
        => c.ProviderClrType == typeof(decimal) ? (Regex.IsMatch(c.StoreType, @"^\w+\(\s*\d+\s*,\s*0\s*\)$") ? "INTEGER" : "TEXT")
         : pk.Count == 1 && pk[0] == c.Name && c.PropertyMappings.Any(m => m.Property.ValueGenerated == ValueGenerated.OnAdd)
           && (c.ProviderClrType == typeof(int) || c.ProviderClrType == typeof(long) || c.ProviderClrType == typeof(short)) ? "INTEGER" : c.StoreType;

    static string Collate(IColumnBase c) => c.ProviderClrType == typeof(string) ? " COLLATE NOCASE" : "";

    // Non-nullable properties get a zero default, so rows seeded by plain SQL (and columns added later) still read back.
    static string Default(IColumnBase c)
        => c.IsNullable ? "" : c.ProviderClrType == typeof(string) ? " DEFAULT ''"
         : c.ProviderClrType == typeof(DateTime) ? " DEFAULT '0001-01-01 00:00:00'"
         : c.ProviderClrType.IsPrimitive || c.ProviderClrType == typeof(decimal) ? " DEFAULT 0" : "";

    static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
    static void Exec(DbConnection connection, string sql) { using var cmd = connection.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
    static HashSet<string> Query(DbConnection connection, string sql)
    {
        using var cmd = connection.CreateCommand(); cmd.CommandText = sql;
        using var r = cmd.ExecuteReader(); var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        while (r.Read()) set.Add(r.GetString(0));
        return set;
    }
}
