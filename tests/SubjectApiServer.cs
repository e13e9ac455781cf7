/*
 * Starts the SubjectApi project as a child process on a free loopback port and blocks until it
 * accepts TCP connections. Proxy points at that port, and Unreachable at a second free port where
 * nothing listens. Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Starts the subject API stand-in on a free 127.0.0.1 port for the tests, and gives the proxy
// that reaches it and one that reaches nothing.
public sealed class SubjectApiServer : IDisposable
{
    public readonly WebProxy Proxy = new WebProxy("http://127.0.0.1:" + FreePort());
    public readonly WebProxy Unreachable = new WebProxy("http://127.0.0.1:" + FreePort());
    private readonly Process process;

    public SubjectApiServer()
    {
        string root = AppContext.BaseDirectory;
        // Walks up from the test output directory to the first directory that contains stubs.
        while (!Directory.Exists(Path.Combine(root, "stubs")))
        {
            root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
        }
        // With --no-build, the SubjectApi project must already be built.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", $"run --no-build --project \"{Path.Combine(root, "stubs", "SubjectApi")}\" --urls {Proxy.Address}");
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        process = Process.Start(start);
        // Polls every 100 ms. After 300 failed tries, about 30 seconds, or once the process has
        // exited, the filter is false and the SocketException fails the fixture.
        for (int tries = 0; ; tries++)
        {
            try
            {
                new TcpClient(Proxy.Address.Host, Proxy.Address.Port).Dispose();
                return;
            }
            catch (SocketException) when (tries < 300 && !process.HasExited)
            {
                Thread.Sleep(100);
            }
        }
    }

    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        // Passing true also kills the children, since dotnet run starts the server as a separate
        // process.
        process.Kill(true);
    }
}
