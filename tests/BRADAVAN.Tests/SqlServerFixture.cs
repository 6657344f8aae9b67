/*
 * Starts one SQL server process for the "sql" collection, then removes it and its data afterwards.
 * The constructor takes the port from the RENTERO connection string's data source. Start launches
 * SqlServer.dll through dotnet with the scripts for both databases. Dispose kills the process
 * before deleting the data folder it wrote to.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace BRADAVAN.Tests
{
    /// <summary>Starts the built SQL Server stand-in on the port of the tests' connection strings (App.config), with fresh databases.</summary>
    public class SqlServerFixture : IDisposable
    {
        public static string Rentero { get { return ConfigurationManager.ConnectionStrings["RENTERO"].ConnectionString; } }
        public static string Slk { get { return ConfigurationManager.ConnectionStrings["SLK"].ConnectionString; } }

        private readonly Process server;
        private readonly string data = Path.Combine(Path.GetTempPath(), "rentero-sql-" + Guid.NewGuid().ToString("N"));

        public SqlServerFixture()
        {
            // The data source is expected as host,port, and the part after the comma is parsed as
            // the port.
            server = Start(int.Parse(new SqlConnectionStringBuilder(Rentero).DataSource.Split(',')[1]), data);
        }

        /// <summary>Starts the stand-in with the RENTERO and SLK scripts and waits until it listens.</summary>
        public static Process Start(int port, string dataDir)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            // When several build outputs hold SqlServer.dll, the most recently written one is run.
            string dll = Directory.GetFiles(Path.Combine(root, "stubs/SqlServer/bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            // SLK is given two scripts separated by a comma, while RENTERO gets one.
            string args = string.Format("\"{0}\" --port {1} --data \"{2}\" --db RENTERO=\"{3}\" --db SLK=\"{4},{5}\"", dll, port, dataDir,
                Path.Combine(root, "006_BRADAVANRENTEROManager/sql/RENTERO.sql"), Path.Combine(root, "stubs/SqlServer/SLK.sql"),
                Path.Combine(root, "006_BRADAVANRENTEROManager/sql/SLK.sql"));
            var process = Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line;
            // Output is read line by line until a line starts with listening. A null line means
            // the output ended before that.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening")) { }
            if (line == null) throw new Exception("the SQL Server stand-in did not start");
            return process;
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            // The folder is deleted only after the process has exited.
            Directory.Delete(data, true);
        }
    }

    [CollectionDefinition("sql")]
    public class SqlCollection : ICollectionFixture<SqlServerFixture> { }
}
