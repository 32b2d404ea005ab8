/*
 * Runs start.sh from the repository root with a port and a database file in a new temporary
 * folder. It waits until the program's output shows it is ready, and on Dispose it stops the
 * program and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Starts the program with the README's start command on a fresh database file for the tests of
/// the "servers" collection: the SQL Server stand-in on the port the configuration names, and the
/// site at Url.
/// </summary>
public class Servers : IDisposable
{
    public const string Url = "http://127.0.0.1:8091/";
    /// <summary>
    /// Goes four levels up from the test output folder to reach the directory where start.sh runs.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    /// <summary>
    /// Each fixture gets its own folder, so the database starts empty.
    /// </summary>
    public readonly string WorkDir = Path.Combine(Path.GetTempPath(), "oe-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Process program;

    public Servers()
    {
        Directory.CreateDirectory(WorkDir);
        program = Start("bash", "start.sh --port 8091 --db " + Path.Combine(WorkDir, "oe.db"), "Open http");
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
        // Reads stdout until the ready text appears. A null line means the output ended first, and
        // the process's stderr is then reported.
        while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains(readyLine))
        {
        }
        if (line == null)
            throw new InvalidOperationException(file + " did not start: " + process.StandardError.ReadToEnd());
        // Keeps draining both pipes so the child never blocks on a full buffer. The threads are
        // background threads, so they do not keep the test run alive.
        new System.Threading.Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        new System.Threading.Thread(() => process.StandardError.ReadToEnd()) { IsBackground = true }.Start();
        return process;
    }

    public void Dispose()
    {
        // Sends TERM so the script can shut down, then waits for it to exit before removing the
        // folder and database.
        Process.Start("kill", "-TERM " + program.Id).WaitForExit();
        program.WaitForExit();
        Directory.Delete(WorkDir, true);
    }
}

/// <summary>
/// xUnit creates one Servers instance for all classes in the "servers" collection and disposes it
/// after the last test.
/// </summary>
[CollectionDefinition("servers")]
public class ServersCollection : ICollectionFixture<Servers>
{
}
