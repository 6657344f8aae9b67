// Stand-in for Microsoft SQL Server: the TDS 7.4 wire protocol, as much as System.Data.SqlClient (Mono) uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client connection: reads TDS messages, answers them through a Session.</summary>
    class Connection
    {
        readonly TcpClient client;
        readonly NetworkStream ns;
        Session session;

        public Connection(TcpClient c) { client = c; client.NoDelay = true; ns = c.GetStream(); }

        public void Run()
        {
            try
            {
                for (byte[] msg; (msg = ReadMessage(out int type)) != null;)
                {
                    var w = new W();
                    var r = new R(msg);
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: if (!Login(r, w)) { Send(w); return; } break;
                        case 0x01: r.SkipAllHeaders(); session.Batch(r.Str((msg.Length - r.Pos) / 2), w); break;
                        case 0x03:
                            try { Rpc(r, w); }
                            catch (NotSupportedException e) { w.Error(e.Message); w.Done(0xFE, 2, 0, 0); }
                            break;
                        case 0x0E: r.SkipAllHeaders(); session.Transaction(r.U16(), w); break;
                        case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
                        default: w.Error($"TDS message type {type} is not supported"); w.Done(0xFD, 2, 0, 0); break;
                    }
                    Send(w);
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { session?.Dispose(); client.Close(); }
        }

        byte[] ReadMessage(out int type)
        {
            type = 0;
            var data = new MemoryStream();
            var head = new byte[8];
            do
            {
                if (!ReadFull(head)) return null;
                type = head[0];
                var body = new byte[(head[2] << 8 | head[3]) - 8];
                if (!ReadFull(body)) return null;
                data.Write(body);
            } while ((head[1] & 1) == 0);
            return data.ToArray();
        }

        bool ReadFull(byte[] b)
        {
            for (int n = 0, k; n < b.Length; n += k)
                if ((k = ns.Read(b, n, b.Length - n)) == 0) return false;
            return true;
        }

        void Send(W w)
        {
            byte[] all = w.Bytes();
            var packets = new MemoryStream();
            int off = 0, id = 1;
            do
            {
                int n = Math.Min(4088, all.Length - off);
                bool last = off + n == all.Length;
                packets.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
                packets.Write(all, off, n);
                off += n;
            } while (off < all.Length);
            ns.Write(packets.ToArray());
        }

        static void PreLogin(W w)
        {
            // options VERSION, ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT, MARS, then their data
            byte[][] data = { new byte[] { 11, 0, 0x08, 0x34, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Write((byte)(i == 3 ? 4 : i));
                w.Write((byte)(off >> 8)); w.Write((byte)off);
                w.Write((byte)0); w.Write((byte)data[i].Length);
                off += data[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var d in data) w.Write(d);
        }

        bool Login(R r, W w)
        {
            // Only the database name is read from the login record. User name and password are not
            // checked, so a login succeeds whenever the database is known, unlike SQL Server.
            r.Pos = 68;
            int ib = r.U16(), cch = r.U16();
            r.Pos = ib;
            string db = cch > 0 ? r.Str(cch) : Session.Names[0];
            if (Session.Find(db) == null)
            {
                w.Error($"Cannot open database \"{db}\" requested by the login. The login failed.", 18456);
                w.Done(0xFD, 2, 0, 0);
                return false;
            }
            session = new Session(db);
            w.EnvChange(1, session.Db, "master");
            w.EnvChange(7, W.Collation, new byte[0]);
            var ack = new W();
            ack.Write((byte)1); ack.Write(new byte[] { 0x74, 0, 0, 4 });
            ack.BStr("Microsoft SQL Server"); ack.Write(new byte[] { 11, 0, 0x08, 0x34 });
            w.Token(0xAD, ack);
            // The packet size is always reported as 4096, whatever size the login asked for.
            w.EnvChange(4, "4096", "4096");
            w.Done(0xFD, 0, 0, 0);
            return true;
        }

        void Rpc(R r, W w)
        {
            r.SkipAllHeaders();
            int len = r.U16();
            // Of the procedures named by ID, only sp_executesql is known here. Any other, such as
            // sp_prepare, gets the name "?" and then a not-found error.
            string name = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Str(len);
            r.U16();
            var args = new List<KeyValuePair<string, object>>();
            while (r.Pos < r.Length && r.Peek() < 0x80)
            {
                string pn = r.Str(r.U8());
                // The parameter's status flags are skipped, so an output parameter is read as
                // input and no value comes back for it, as SQL Server would send.
                r.U8();
                args.Add(new KeyValuePair<string, object>(pn, r.Value()));
            }
            session.Rpc(name, args, w);
        }
    }

    /// <summary>Reads the little-endian TDS fields of a client message.</summary>
    class R
    {
        readonly byte[] b;
        public int Pos;
        public R(byte[] data) { b = data; }
        public int Length => b.Length;
        public byte Peek() => b[Pos];
        public byte U8() => b[Pos++];
        public int U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
        public int I32() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public long I64() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }
        public byte[] Bytes(int n) { var x = new byte[n]; Array.Copy(b, Pos, x, 0, n); Pos += n; return x; }
        public string Str(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
        public void SkipAllHeaders() => Pos += BitConverter.ToInt32(b, Pos);

        /// <summary>A parameter value: TYPE_INFO then the value, as the SqlClient sends them in RPC requests.</summary>
        public object Value()
        {
            byte t = U8();
            switch (t)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                case 0x24: // GUID
                    U8();
                    int n = U8();
                    if (n == 0) return DBNull.Value;
                    if (t == 0x68) return U8() != 0;
                    if (t == 0x24) return new Guid(Bytes(16));
                    if (t == 0x6D) return n == 4 ? BitConverter.ToSingle(Bytes(4)) : BitConverter.ToDouble(Bytes(8));
                    if (t == 0x6F) return W.Epoch.AddDays(I32()).AddTicks((long)Math.Round((uint)I32() * 10000000.0 / 300));
                    return n == 1 ? U8() : n == 2 ? (short)U16() : n == 4 ? I32() : I64();
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    U8(); U8();
                    byte scale = U8();
                    int dl = U8();
                    if (dl == 0) return DBNull.Value;
                    bool neg = U8() == 0;
                    var m = new byte[16];
                    Array.Copy(Bytes(dl - 1), m, dl - 1);
                    return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), neg, scale);
                case 0xE7: case 0xEF: // NVARCHAR, NCHAR
                case 0xA7: case 0xAF: // VARCHAR, CHAR
                case 0xA5: case 0xAD: // VARBINARY, BINARY
                    int max = U16();
                    if (t != 0xA5 && t != 0xAD) Bytes(5);
                    byte[] v;
                    if (max == 0xFFFF) v = Plp();
                    else { int l = U16(); v = l == 0xFFFF ? null : Bytes(l); }
                    return Text(t, v);
                case 0x63: case 0x23: // NTEXT, TEXT
                    I32(); Bytes(5);
                    int tl = I32();
                    return Text(t, tl < 0 ? null : Bytes(tl));
                default:
                    // Other types, such as date, datetime2, time, money or datetimeoffset, fail
                    // the whole call here, though SQL Server accepts them.
                    throw new NotSupportedException($"parameter type 0x{t:X2}");
            }
        }

        static object Text(byte t, byte[] v) =>
            v == null ? DBNull.Value
            : t == 0xE7 || t == 0xEF || t == 0x63 ? Encoding.Unicode.GetString(v)
            : t == 0xA5 || t == 0xAD ? v
            : (object)Encoding.Latin1.GetString(v);

        byte[] Plp()
        {
            if (I64() == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
            return ms.ToArray();
        }
    }

    /// <summary>Builds the tokens of a server response.</summary>
    class W : BinaryWriter
    {
        public static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        public W() : base(new MemoryStream()) { }
        public byte[] Bytes() => ((MemoryStream)OutStream).ToArray();

        public void BStr(string s) { Write((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
        public void UStr(string s) { Write((ushort)s.Length); Write(Encoding.Unicode.GetBytes(s)); }

        public void Token(byte type, W body) { Write(type); Write((ushort)body.Bytes().Length); Write(body.Bytes()); }

        public void EnvChange(byte type, string now, string old)
        {
            var b = new W(); b.Write(type); b.BStr(now); b.BStr(old); Token(0xE3, b);
        }

        public void EnvChange(byte type, byte[] now, byte[] old)
        {
            var b = new W(); b.Write(type); b.Write((byte)now.Length); b.Write(now); b.Write((byte)old.Length); b.Write(old); Token(0xE3, b);
        }

        public void Done(byte token, int status, int curCmd, long count)
        {
            Write(token); Write((ushort)status); Write((ushort)curCmd); Write(count);
        }

        public void Error(string message, int number = 50000)
        {
            var b = new W();
            b.Write(number); b.Write((byte)1); b.Write((byte)16);
            b.UStr(message); b.BStr("RENTERO-SQL"); b.BStr(""); b.Write(1);
            Token(0xAA, b);
        }

        public void ReturnStatus(int value) { Write((byte)0x79); Write(value); }

        public void ColMetadata(List<Column> cols)
        {
            Write((byte)0x81); Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                // Every column is sent with user type 0 and flags that mark it only nullable. It
                // never gets the identity or updatable flags that SQL Server may set.
                Write(0); Write((ushort)1);
                switch (c.Type)
                {
                    case T.Int: Write((byte)0x26); Write((byte)4); break;
                    case T.BigInt: Write((byte)0x26); Write((byte)8); break;
                    case T.Bit: Write((byte)0x68); Write((byte)1); break;
                    case T.Real: Write((byte)0x6D); Write((byte)4); break;
                    case T.Float: Write((byte)0x6D); Write((byte)8); break;
                    case T.DateTime: Write((byte)0x6F); Write((byte)8); break;
                    case T.Guid: Write((byte)0x24); Write((byte)16); break;
                    default: Write((byte)0xE7); Write((ushort)(c.Type == T.NVarChar ? 8000 : 0xFFFF)); Write(Collation); break;
                }
                BStr(c.Name);
            }
        }

        public void Row(List<Column> cols, object[] values)
        {
            Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                object v = values[i];
                T type = cols[i].Type;
                if (v == null || v is DBNull)
                {
                    if (type == T.NVarChar) Write((ushort)0xFFFF);
                    else if (type == T.NVarCharMax) Write(-1L);
                    else Write((byte)0);
                    continue;
                }
                switch (type)
                {
                    case T.Int: Write((byte)4); Write((int)Convert.ToInt64(v)); break;
                    case T.BigInt: Write((byte)8); Write(Convert.ToInt64(v)); break;
                    case T.Bit: Write((byte)1); Write((byte)(Convert.ToInt64(v) != 0 ? 1 : 0)); break;
                    case T.Real: Write((byte)4); Write((float)Convert.ToDouble(v)); break;
                    case T.Float: Write((byte)8); Write(Convert.ToDouble(v)); break;
                    case T.Guid: Write((byte)16); Write((v is byte[] g ? new Guid(g) : Guid.Parse((string)v)).ToByteArray()); break;
                    case T.DateTime:
                        DateTime d = Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture);
                        int days = (d.Date - Epoch).Days;
                        uint ticks = (uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / 10000000);
                        if (ticks >= 300 * 86400) { days++; ticks = 0; }
                        Write((byte)8); Write(days); Write(ticks);
                        break;
                    default:
                        byte[] s = Encoding.Unicode.GetBytes(Session.ToText(v));
                        if (type == T.NVarChar) { Write((ushort)s.Length); Write(s); break; }
                        Write((long)s.Length);
                        if (s.Length > 0) { Write(s.Length); Write(s); }
                        Write(0);
                        break;
                }
            }
        }
    }

    enum T { Int, BigInt, Bit, Real, Float, DateTime, Guid, NVarChar, NVarCharMax }

    class Column
    {
        public string Name;
        public T Type;
    }
}
