// Stand-in for Microsoft SQL Server: turns the T-SQL the project sends into SQLite SQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    enum K { Ws, Str, Id, QuotedId, Num, Param, SysVar, Op, Semi }

    record Tok(K Kind, string Text)
    {
        public bool Is(string s) => Kind is not (K.Str or K.QuotedId) && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase);
    }

    static class Translator
    {
        /// <summary>Identity columns' T-SQL type by table name (int or bigint), learnt from the CREATE TABLE scripts.</summary>
        public static readonly Dictionary<string, string> IdentityTypes = new(StringComparer.OrdinalIgnoreCase);

        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            for (int i = 0; i < s.Length;)
            {
                char c = s[i];
                int j = i + 1;
                if (char.IsWhiteSpace(c))
                {
                    while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                    list.Add(new Tok(K.Ws, " "));
                }
                else if (c == '-' && At(s, j, '-') || c == '/' && At(s, j, '*'))
                {
                    j = c == '-' ? s.IndexOf('\n', j) : s.IndexOf("*/", j) + 2;
                    if (j <= 1) j = s.Length;
                    list.Add(new Tok(K.Ws, " "));
                }
                else if (c == '\'' || (c == 'N' || c == 'n') && At(s, j, '\''))
                {
                    if (c != '\'') j++;
                    int start = j;
                    while (j < s.Length && !(s[j] == '\'' && !At(s, j + 1, '\''))) j += s[j] == '\'' ? 2 : 1;
                    j++;
                    list.Add(new Tok(K.Str, "'" + s.Substring(start, Math.Min(j, s.Length) - start)));
                }
                else if (c == '[' || c == '"')
                {
                    char end = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    for (; j < s.Length && !(s[j] == end && !At(s, j + 1, end)); j++)
                    {
                        sb.Append(s[j]);
                        if (s[j] == end) j++;
                    }
                    j++;
                    list.Add(new Tok(K.QuotedId, sb.ToString()));
                }
                else if (char.IsDigit(c) || c == '.' && j < s.Length && char.IsDigit(s[j]))
                {
                    while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '.')) j++;
                    list.Add(new Tok(K.Num, s[i..j]));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    if (c == '@' && At(s, j, '@')) j++;
                    while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$')) j++;
                    string w = s[i..j];
                    list.Add(new Tok(w.StartsWith("@@") ? K.SysVar : c == '@' ? K.Param : K.Id, c == '@' ? w.ToUpperInvariant() : w));
                }
                else if (c == ';') list.Add(new Tok(K.Semi, ";"));
                else
                {
                    if (j < s.Length && "<>=!|".Contains(c) && "<>=|".Contains(s[j])) j++;
                    list.Add(new Tok(K.Op, s[i..j]));
                }
                i = j;
            }
            return list;
        }

        static bool At(string s, int i, char c) => i < s.Length && s[i] == c;

        /// <summary>The statements of a batch, split at semicolons.</summary>
        public static List<List<Tok>> Split(List<Tok> toks)
        {
            var all = new List<List<Tok>> { new() };
            foreach (var t in toks)
                if (t.Kind == K.Semi) all.Add(new());
                else all[^1].Add(t);
            return all.Where(s => s.Any(t => t.Kind != K.Ws)).ToList();
        }

        public static List<Tok> Words(List<Tok> stmt) => stmt.Where(t => t.Kind != K.Ws).ToList();

        public static string Translate(List<Tok> stmt, string db, IDictionary<string, object> prms)
        {
            var t = Words(stmt);
            var o = new StringBuilder();
            var limits = new Stack<(int depth, string n)>();
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i], next = i + 1 < t.Count ? t[i + 1] : null;
                string text = k.Text;
                bool name = k.Kind == K.Id || k.Kind == K.QuotedId, qualifier = name && next != null && next.Is(".");
                string known = qualifier ? Session.Find(text) : null;
                // The dbo qualifier is dropped and no other schema is mapped, so names resolve
                // only in SQLite's main or attached databases.
                if (qualifier && text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                if (known != null)
                {
                    text = (known == db ? "main" : known) + ".";
                    i++;
                    if (i + 1 < t.Count && t[i + 1].Is(".")) i++; // X..T
                }
                else if (k.Kind == K.QuotedId) text = "\"" + text.Replace("\"", "\"\"") + "\"";
                else if (k.Kind == K.Id)
                {
                    if (k.Is("ISNULL")) text = "IFNULL";
                    else if (k.Is("SCOPE_IDENTITY")) text = "last_insert_rowid";
                    else if (k.Is("TOP") && i > 0 && (t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT")))
                    {
                        bool paren = next != null && next.Is("(");
                        limits.Push((depth, t[i + (paren ? 2 : 1)].Text));
                        i += paren ? 3 : 1;
                        continue;
                    }
                }
                else if (k.Kind == K.Str && Regex.IsMatch(text, @"^'\d{4}-\d\d-\d\dT\d\d:")) text = text.Remove(11, 1).Insert(11, " ");
                else if (k.Kind == K.SysVar && k.Is("@@IDENTITY")) text = "last_insert_rowid()";
                else if (k.Is("(")) depth++;
                else if (k.Is(")"))
                {
                    if (limits.Count > 0 && limits.Peek().depth == depth) o.Append(" LIMIT ").Append(limits.Pop().n);
                    depth--;
                }
                else if (k.Is("+") && (IsString(t, i - 1, prms) || IsString(t, i + 1, prms))) text = "||";
                if (o.Length > 0) o.Append(' ');
                o.Append(text);
            }
            while (limits.Count > 0) o.Append(" LIMIT ").Append(limits.Pop().n);
            string sql = o.ToString();
            return t.Count > 1 && t[0].Is("CREATE") && t[1].Is("TABLE") ? CreateTable(sql, t) : sql;
        }

        static bool IsString(List<Tok> t, int i, IDictionary<string, object> prms) =>
            i >= 0 && i < t.Count && (t[i].Kind == K.Str || t[i].Kind == K.Param && prms.TryGetValue(t[i].Text, out var v) && v is string);

        /// <summary>IDENTITY columns become SQLite's AUTOINCREMENT keys; (max) lengths go; GUIDs compare ignoring case.</summary>
        static string CreateTable(string sql, List<Tok> t)
        {
            string table = t.TakeWhile(x => !x.Is("(")).Last().Text;
            sql = Regex.Replace(sql, @"\b(int|bigint)\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", m =>
            {
                IdentityTypes[table] = m.Groups[1].Value.ToLowerInvariant();
                return "INTEGER PRIMARY KEY AUTOINCREMENT";
            }, RegexOptions.IgnoreCase);
            // SQLite enforces no declared length, so a value longer than nvarchar(n) is stored
            // whole, where SQL Server fails the insert.
            sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\buniqueidentifier\b", "uniqueidentifier COLLATE NOCASE", RegexOptions.IgnoreCase);
        }
    }
}
