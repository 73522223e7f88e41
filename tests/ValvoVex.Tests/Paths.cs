using System.Net;
using System.Net.Sockets;

namespace ValvoVex.Tests;

/// <summary>
/// Where the projects that the tests run, and do not load, put their build output, and where a
/// test server listens.
/// </summary>
static class Paths
{
    // The tests run from tests/ValvoVex.Tests/bin/{Configuration}/net10.0.
    static readonly DirectoryInfo Output = new(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
    static readonly string Configuration = Output.Parent!.Name;
    static readonly string Root = Output.Parent!.Parent!.Parent!.Parent!.Parent!.FullName;

    public static string Server => Path.Combine(Root, "stubs", "ValvoVex.Server", "bin", Configuration, "net10.0", "ValvoVex.Server.dll");
    public static string Desktop => Path.Combine(Root, "003_ValvoVex", "desktop", "bin", Configuration, "net48");
    public static string Module => Path.Combine(AppContext.BaseDirectory, "ValvoVex.Variables.Pwsh.dll");

    /// <summary>
    /// An address on a port of 127.0.0.1 that was free a moment ago.
    /// </summary>
    public static string FreeLocalUrl()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return $"http://127.0.0.1:{port}";
    }
}
