// Stand-in for Microsoft SQL Server: the variables and dynamic SQL of the project's stored procedures
// (DECLARE @v, SET @v = expr, SELECT @v = expr FROM ..., EXEC sp_executesql @sql, N'@p type', @p).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    partial class Session
    {
        /// <summary>Runs a statement on variables or an EXEC; null when the statement is none of them.</summary>
        bool? Variables(List<Tok> words, Dictionary<string, object> prms, W w, byte done)
        {
            bool select = words[0].Is("SELECT") && words.Count > 2 && words[1].Kind == K.Param && words[2].Is("=");
            if (words[0].Is("EXEC") || words[0].Is("EXECUTE"))
            {
                if (!words[1].Is("sp_executesql")) throw new NotSupportedException("only EXEC sp_executesql is supported");
                var args = words.Skip(2).Where(t => !t.Is(",")).ToList();
                var names = Regex.Matches((string)Value(args[1], prms), @"@\w+").Select(m => m.Value.ToUpperInvariant());
                return Run((string)Value(args[0], prms), names.Select((n, i) => (n, v: Value(args[i + 2], prms))).ToDictionary(x => x.n, x => x.v), w, true);
            }
            if (words[0].Is("DECLARE"))
                foreach (var v in words.Where(t => t.Kind == K.Param)) prms[v.Text] = DBNull.Value;
            else if (words[0].Is("SET") && words[1].Kind == K.Param || select)
            {
                // the expression row by row (SELECT), each row seeing what the row before left in the variable
                string sql = Translator.Translate(words.Skip(3).Prepend(new Tok(K.Id, "SELECT")).ToList(), Db, prms);
                for (int row = 0; ; row++)
                {
                    using var cmd = conn.CreateCommand();
                    cmd.CommandText = select ? sql + " LIMIT 1 OFFSET " + row : sql;
                    foreach (var p in prms) cmd.Parameters.AddWithValue(p.Key, ToSqlite(p.Value));
                    using var r = cmd.ExecuteReader();
                    if (!r.Read()) break;
                    prms[words[1].Text] = r.GetValue(0);
                    if (!select) break;
                }
            }
            else return null;
            w.Done(done, 1, 0, 0);
            return true;
        }

        static object Value(Tok t, Dictionary<string, object> prms) =>
            t.Kind == K.Str ? t.Text[1..^1].Replace("''", "'") : prms.TryGetValue(t.Text, out var v) ? v : DBNull.Value;
    }
}
