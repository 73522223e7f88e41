/*
 * Copies the desktop program's build output into a fresh temp folder, runs it under mono with
 * --selftest and checks its exit code and the text it writes to selftest.txt. One test keeps the
 * runtime folder and expects exit code 0. The other leaves the folder out and expects a start
 * failure with exit code 2.
 */
using System.Diagnostics;
using Xunit;

namespace ValvoVex.Tests;

/// <summary>
/// Job D2: the desktop program's self-test, run under Mono from a copy of its build output.
/// </summary>
public class DesktopTests
{
    static string CopyOutput(bool withRuntime)
    {
        var target = Directory.CreateTempSubdirectory("valvovex-").FullName;
        foreach (var file in Directory.GetFiles(Paths.Desktop, "*", SearchOption.AllDirectories))
        {
            var relative = Path.GetRelativePath(Paths.Desktop, file);
            // Prefix test on the relative path, so any top-level entry whose name begins with
            // runtime is skipped, not only a folder of that name.
            if (!withRuntime && relative.StartsWith("runtime")) continue;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(target, relative))!);
            File.Copy(file, Path.Combine(target, relative));
        }
        return target;
    }

    static (int ExitCode, string Log) SelfTest(string folder)
    {
        using var mono = Process.Start(new ProcessStartInfo("mono", "ValvoVex.exe --selftest") { WorkingDirectory = folder })!;
        // Fails the test if mono has not exited within 60 seconds.
        Assert.True(mono.WaitForExit(60_000));
        // selftest.txt is read from the working directory, which is the copied folder.
        return (mono.ExitCode, File.ReadAllText(Path.Combine(folder, "selftest.txt")));
    }

    [Fact]
    public void SelfTestChecksServiceAndPage()
    {
        Assert.Equal((0, "OK service and UI respond"), SelfTest(CopyOutput(withRuntime: true)));
    }

    [Fact]
    public void SelfTestWithoutRuntimeFailsToStart()
    {
        Assert.Equal((2, "start failed: runtime missing"), SelfTest(CopyOutput(withRuntime: false)));
    }
}
