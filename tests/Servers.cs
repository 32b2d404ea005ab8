using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Starts the SQL Server stand-in on a fresh database file for the tests of the "servers"
/// collection, on the port that the tests' configuration names.
/// </summary>
public class Servers : IDisposable
{
    public const int DatabasePort = 14331;
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    public readonly string WorkDir = Path.Combine(Path.GetTempPath(), "oe-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Process database;

    public Servers()
    {
        Directory.CreateDirectory(WorkDir);
        database = Start("dotnet", string.Format("stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port {0} --db {1} --password sqlpass --init db",
            DatabasePort, Path.Combine(WorkDir, "oe.db")), "listening");
    }

    public static Process Start(string file, string arguments, string readyLine)
    {
        ProcessStartInfo info = new ProcessStartInfo(file, arguments)
        {
            WorkingDirectory = Root,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        Process process = Process.Start(info);
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains(readyLine))
        {
        }
        if (line == null)
            throw new InvalidOperationException(file + " did not start: " + process.StandardError.ReadToEnd());
        new System.Threading.Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        new System.Threading.Thread(() => process.StandardError.ReadToEnd()) { IsBackground = true }.Start();
        return process;
    }

    public virtual void Dispose()
    {
        database.Kill();
        database.WaitForExit();
        Directory.Delete(WorkDir, true);
    }
}

[CollectionDefinition("servers")]
public class ServersCollection : ICollectionFixture<Servers>
{
}
