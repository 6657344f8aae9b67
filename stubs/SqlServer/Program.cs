// Stand-in for Microsoft SQL Server (the RENTERO and SLK databases of the project), for Mono's System.Data.SqlClient.
// It speaks TDS 7.4 on 127.0.0.1 and runs the T-SQL on SQLite, one file per database, the others attached.
//
//   dotnet SqlServer.dll --port 14330 --data DIR --db RENTERO=RENTERO.sql --db SLK=SLK.sql,more.sql
//
// At each start every DIR/<name>.db is deleted and made anew from its scripts (batches split by GO lines,
// statements by semicolons). The first --db is the default database of a login that names none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 14330;
            var scripts = new Dictionary<string, string[]>();
            Session.Dir = "sqldata";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") Session.Dir = args[i + 1];
                else if (args[i] == "--db")
                {
                    string[] kv = args[i + 1].Split('=', 2);
                    Session.Names.Add(kv[0]);
                    scripts[kv[0]] = kv[1].Split(',');
                }
            }
            if (Session.Names.Count == 0)
            {
                Console.Error.WriteLine("usage: SqlServer --port N --data DIR --db NAME=script.sql[,script2.sql] ...");
                return 2;
            }
            Directory.CreateDirectory(Session.Dir);
            foreach (var name in Session.Names)
                foreach (var suffix in new[] { "", "-wal", "-shm", "-journal" })
                    File.Delete(Session.FileOf(name) + suffix);
            foreach (var name in Session.Names)
            {
                using var s = new Session(name);
                s.Batch("PRAGMA journal_mode=WAL", new W());
                foreach (var script in scripts[name]) s.Script(script);
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"listening on 127.0.0.1:{port}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(new Connection(client).Run) { IsBackground = true }.Start();
            }
        }
    }
}
