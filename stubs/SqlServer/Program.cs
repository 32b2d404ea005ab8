// Stand-in for SQL Server, which can't be had here: a small TDS 7.4 server on 127.0.0.1 that
// System.Data.SqlClient logs in to and queries. It checks the login password, runs SQL batches,
// sp_executesql calls with typed parameters and transaction requests on SQLite (one database
// file), and answers with result columns typed as SQL Server types. It rewrites only the T-SQL
// that the project uses and SQLite lacks: TOP n, NEWID() and IDENTITY columns.
//
//   dotnet run --project stubs/SqlServer -- --port 14330 --db FILE --password PW [--init DIR] [--demo FILE]
//
// A new database file gets DIR/schema.sql and DIR/seed.sql (DIR is ./db unless given), then the
// demo FILE when given.
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        Dictionary<string, string> options = new();
        for (int i = 0; i + 1 < args.Length; i += 2)
            options[args[i].TrimStart('-')] = args[i + 1];
        if (!options.ContainsKey("port") || !options.ContainsKey("db") || !options.ContainsKey("password"))
        {
            Console.Error.WriteLine("usage: --port PORT --db FILE --password PW [--init DIR] [--demo FILE]");
            return 2;
        }
        string connectionString = new SqliteConnectionStringBuilder { DataSource = Path.GetFullPath(options["db"]) }.ToString();
        bool isNew = !File.Exists(options["db"]) || new FileInfo(options["db"]).Length == 0;
        using (SqliteConnection db = Session.Open(connectionString))
        {
            new SqliteCommand("PRAGMA journal_mode=WAL", db).ExecuteNonQuery();
            if (isNew)
            {
                string dir = options.GetValueOrDefault("init", "db");
                List<string> files = new() { Path.Combine(dir, "schema.sql"), Path.Combine(dir, "seed.sql") };
                if (options.ContainsKey("demo"))
                    files.Add(options["demo"]);
                foreach (string file in files)
                {
                    foreach (string statement in SqlText.Split(File.ReadAllText(file)))
                        new SqliteCommand(SqlText.Translate(statement), db).ExecuteNonQuery();
                }
            }
        }
        TcpListener listener = new(IPAddress.Loopback, int.Parse(options["port"]));
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + options["port"]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Thread thread = new(() => new Session(client, connectionString, options["password"]).Run()) { IsBackground = true };
            thread.Start();
        }
    }
}
