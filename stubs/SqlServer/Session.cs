// Stand-in for Microsoft SQL Server: one login's session, running the T-SQL on SQLite (one file per database).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    partial class Session : IDisposable
    {
        public static string Dir;
        public static List<string> Names = new();
        static readonly ConcurrentDictionary<string, Procedure> procedures = new(StringComparer.OrdinalIgnoreCase);
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        class Procedure { public string Body; public List<string> Params; }

        SqliteConnection conn;
        long txId;
        public string Db, LastError;

        public Session(string db) => Use(db);

        public static string Find(string name) => Names.FirstOrDefault(n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
        public static string FileOf(string db) => Path.Combine(Dir, db + ".db");

        void Use(string db)
        {
            conn?.Dispose();
            Db = Find(db);
            conn = new SqliteConnection($"Data Source={FileOf(Db)};Pooling=False;Default Timeout=30");
            conn.Open();
            Exec("PRAGMA busy_timeout = 30000");
            foreach (var other in Names.Where(n => n != Db))
                Exec("ATTACH DATABASE @f AS \"" + other + "\"", ("@f", FileOf(other)));
            // GETDATE gives text from the host's local clock in DateFormat, where SQL Server gives
            // a datetime value. A column made from it still comes out as datetime, because Infer
            // matches that text.
            conn.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
        }

        void Exec(string sql, params (string, object)[] prms)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var (n, v) in prms) cmd.Parameters.AddWithValue(n, v);
            cmd.ExecuteNonQuery();
        }

        public void Dispose() => conn.Dispose();

        /// <summary>Runs a database's script at start: batches separated by GO lines; stops the program on an error.</summary>
        public void Script(string path)
        {
            foreach (var batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var w = new W();
                if (!Run(batch, new Dictionary<string, object>(), w, false))
                    throw new Exception($"{path}: {LastError}");
            }
        }

        public void Batch(string sql, W w)
        {
            bool ok = Run(sql, new Dictionary<string, object>(), w, false);
            w.Done(0xFD, ok ? 0 : 2, 0, 0);
        }

        public void Rpc(string name, List<KeyValuePair<string, object>> args, W w)
        {
            var prms = args.Skip(name == "sp_executesql" ? 2 : 0).ToDictionary(a => a.Key.ToUpperInvariant(), a => a.Value);
            bool ok;
            if (name == "sp_executesql") ok = Run((string)args[0].Value, prms, w, true);
            else
            {
                string[] parts = name.Replace("[", "").Replace("]", "").Split('.');
                string key = (parts.Length == 3 ? Find(parts[0]) ?? parts[0] : Db) + "." + parts[^1];
                if (!procedures.TryGetValue(key, out var proc))
                {
                    w.Error($"Could not find stored procedure '{name}'.", 2812);
                    ok = false;
                }
                else
                {
                    // Parameters that the call leaves out become NULL. Defaults declared in the
                    // procedure are not applied, and SQL Server's error for a missing parameter
                    // without a default never comes.
                    foreach (var p in proc.Params) prms.TryAdd(p, DBNull.Value);
                    ok = Run(proc.Body, prms, w, true);
                    w.ReturnStatus(ok ? 0 : -6);
                }
            }
            w.Done(0xFE, ok ? 0 : 2, 0, 0);
        }

        /// <summary>Transaction manager requests: begin (5), commit (7), rollback (8).</summary>
        public void Transaction(int request, W w)
        {
            try
            {
                Exec(request switch { 5 => "BEGIN", 7 => "COMMIT", 8 => "ROLLBACK", _ => throw new NotSupportedException($"transaction request {request}") });
                byte[] id = BitConverter.GetBytes(request == 5 ? ++txId : txId);
                if (request == 5) w.EnvChange(8, id, new byte[0]);
                else w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], id);
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                w.Error(e.Message);
                w.Done(0xFD, 2, 0, 0);
            }
        }

        /// <summary>Runs a batch or a procedure body statement by statement; false after the first error.</summary>
        bool Run(string sql, Dictionary<string, object> prms, W w, bool inProc)
        {
            if (Regex.IsMatch(sql, @"^(\s|--[^\n]*)*CREATE\s+PROC", RegexOptions.IgnoreCase)) return CreateProcedure(sql, w, inProc);
            foreach (var stmt in Translator.Split(Translator.Tokenize(sql)))
                if (!Statement(stmt, prms, w, inProc ? (byte)0xFF : (byte)0xFD)) return false;
            return true;
        }

        bool CreateProcedure(string sql, W w, bool inProc)
        {
            var m = Regex.Match(sql, @"^(\s|--[^\n]*)*CREATE\s+PROC(EDURE)?\s+(?<name>[\w.\[\]]+)(?<params>.*?)\bAS\b(?<body>.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            var body = Regex.Match(m.Groups["body"].Value, @"^\s*BEGIN\b(.*)\bEND\s*;?\s*$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // A second CREATE PROCEDURE with the same name replaces the stored one here, where SQL
            // Server fails because the object already exists. Procedures live only in memory,
            // shared by every session.
            procedures[Db + "." + m.Groups["name"].Value.Replace("[", "").Replace("]", "").Split('.')[^1]] = new Procedure
            {
                Body = body.Success ? body.Groups[1].Value : m.Groups["body"].Value,
                Params = Regex.Matches(m.Groups["params"].Value, @"@\w+").Select(p => p.Value.ToUpperInvariant()).ToList(),
            };
            w.Done(inProc ? (byte)0xFF : (byte)0xFD, 1, 0, 0);
            return true;
        }

        bool Statement(List<Tok> stmt, Dictionary<string, object> prms, W w, byte done)
        {
            var words = Translator.Words(stmt);
            string sql = null;
            try
            {
                if (Variables(words, prms, w, done) is bool ran) return ran;
                // A SET statement that reaches this point only gets DONE. The option it names is
                // not applied, unlike SQL Server.
                if (words[0].Is("SET")) { w.Done(done, 1, 0, 0); return true; }
                if (words[0].Is("USE"))
                {
                    string old = Db;
                    if (Find(words[1].Text) == null) throw new Exception($"Database '{words[1].Text}' does not exist.");
                    Use(words[1].Text);
                    w.EnvChange(1, Db, old);
                    w.Done(done, 1, 0, 0);
                    return true;
                }
                using var cmd = conn.CreateCommand();
                cmd.CommandText = sql = Translator.Translate(stmt, Db, prms);
                foreach (var p in prms) cmd.Parameters.AddWithValue(p.Key, ToSqlite(p.Value));
                using var r = cmd.ExecuteReader();
                if (r.FieldCount == 0)
                {
                    bool dml = words[0].Is("INSERT") || words[0].Is("UPDATE") || words[0].Is("DELETE");
                    w.Done(done, dml ? 0x11 : 1, 0, dml ? r.RecordsAffected : 0);
                    return true;
                }
                var decl = Enumerable.Range(0, r.FieldCount).Select(r.GetDataTypeName).ToArray();
                var schema = decl.Any(StorageClass) ? r.GetSchemaTable() : null;
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    rows.Add(row);
                }
                var cols = new List<Column>();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    string name = r.GetName(i), table = schema?.Rows[i]["BaseTableName"] as string;
                    // Decimal, numeric and money columns come back as float, and date,
                    // smalldatetime and datetime2 as datetime, not as their own SQL Server types.
                    T? type = StorageClass(decl[i]) && string.IsNullOrEmpty(table) ? null // an expression
                        : decl[i] == "INTEGER" && Translator.IdentityTypes.TryGetValue(table, out var identity) ? Declared(identity)
                        : Declared(decl[i]);
                    cols.Add(new Column { Name = Regex.IsMatch(name, @"[()'*+|]") ? "" : name, Type = type ?? Infer(rows.Select(x => x[i])) });
                    if (cols[i].Type == T.NVarChar && rows.Any(x => ToText(x[i])?.Length > 4000)) cols[i].Type = T.NVarCharMax;
                }
                var result = new W(); // written whole, so that a value that does not convert leaves only an error
                result.ColMetadata(cols);
                foreach (var row in rows) result.Row(cols, row);
                w.Write(result.Bytes());
                w.Done(done, 0x11, 0xC1, rows.Count);
                return true;
            }
            catch (Exception e)
            {
                // Each error goes out with W.Error's default number 50000 and SQLite's message,
                // not SQL Server's own number and text.
                w.Error(LastError = sql == null ? e.Message : $"{e.Message} (as SQLite: {sql})");
                return false;
            }
        }

        /// <summary>What Microsoft.Data.Sqlite names an expression's column (and a column declared so).</summary>
        static bool StorageClass(string decl) => decl is "INTEGER" or "REAL" or "TEXT" or "BLOB";

        /// <summary>The TDS type of a declared T-SQL column type.</summary>
        static T? Declared(string decl) => decl.ToLowerInvariant() switch
        {
            "int" or "integer" or "smallint" or "tinyint" => T.Int,
            "bigint" => T.BigInt,
            "bit" => T.Bit,
            "real" => T.Real,
            "float" or "decimal" or "numeric" or "money" => T.Float,
            "datetime" or "smalldatetime" or "date" or "datetime2" => T.DateTime,
            "uniqueidentifier" => T.Guid,
            "nvarchar" or "varchar" or "nchar" or "char" or "ntext" or "text" or "blob" => T.NVarChar,
            _ => null,
        };

        /// <summary>
        /// An expression column's type comes from its values, not from the expression as in SQL
        /// Server. No rows, or only NULLs, gives int, and one text value among numbers gives
        /// nvarchar.
        /// </summary>
        static T Infer(IEnumerable<object> values)
        {
            var v = values.Where(x => x != null && !(x is DBNull)).ToList();
            if (v.Count == 0) return T.Int;
            if (v.All(x => x is long)) return v.All(x => (long)x >= int.MinValue && (long)x <= int.MaxValue) ? T.Int : T.BigInt;
            if (v.All(x => x is long || x is double)) return T.Float;
            if (v.All(x => x is string s && Regex.IsMatch(s, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$"))) return T.DateTime;
            if (v.All(x => x is string s && Guid.TryParseExact(s, "D", out _))) return T.Guid;
            return T.NVarChar;
        }

        /// <summary>Parameter values as they are kept in SQLite: bit 1/0, datetime as text, uniqueidentifier as text.</summary>
        static object ToSqlite(object v) => v switch
        {
            null => DBNull.Value,
            bool b => b ? 1L : 0L,
            DateTime d => d.ToString(DateFormat, CultureInfo.InvariantCulture),
            Guid g => g.ToString(),
            float f => (double)f,
            decimal m => (double)m,
            _ => v,
        };

        public static string ToText(object v) => v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
