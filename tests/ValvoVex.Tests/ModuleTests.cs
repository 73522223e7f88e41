using System.Collections;
using System.Diagnostics;
using System.Management.Automation;
using ValvoVex.Variables.Dto.Deployment.http;
using ValvoVex.Variables.Dto.Hierarchy;
using ValvoVex.Variables.Dto.Jobs;
using ValvoVex.Variables.Dto.Package;
using ValvoVex.Variables.Enums;
using Xunit;

namespace ValvoVex.Tests;

/// <summary>
/// The stand-in server, started as the README starts it, on a free port of 127.0.0.1.
/// </summary>
public sealed class ServerFixture : IDisposable
{
    readonly Process _server;
    public string Url { get; }

    public ServerFixture()
    {
        Url = Paths.FreeLocalUrl();
        // Output is redirected so that readiness can be detected from the server's own log.
        _server = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { Paths.Server, "--urls", Url }, RedirectStandardOutput = true })!;
        // Waits for ASP.NET Core's Now listening on line. If output ends first, the process has
        // exited, and the result is false.
        var ready = Task.Run(() => { while (_server.StandardOutput.ReadLine() is { } line) if (line.Contains("Now listening on")) return true; return false; });
        if (!ready.Wait(TimeSpan.FromSeconds(60)) || !ready.Result) throw new InvalidOperationException("The stand-in server did not start.");
        // Keeps draining stdout so the server never blocks on a full pipe.
        _ = Task.Run(() => _server.StandardOutput.ReadToEnd());
    }

    /// <summary>
    /// Kill(true) ends the whole process tree started by dotnet, not only the launcher.
    /// </summary>
    public void Dispose() { _server.Kill(true); _server.Dispose(); }
}

/// <summary>
/// Jobs M1 to M12: every cmdlet run in PowerShell against the stand-in server. One class, so that
/// the tests that change VALVOVEX_URL or the server's data run one after another.
/// </summary>
public class ModuleTests : IClassFixture<ServerFixture>
{
    readonly string _url;

    public ModuleTests(ServerFixture server) => _url = server.Url;

    (List<object> Output, List<ErrorRecord> Errors) Run(string script, string? url = null)
    {
        using var ps = PowerShell.Create();
        // The URL sits in single quotes and is set before Import-Module, so cmdlets created by the
        // script see it.
        ps.AddScript($"$env:VALVOVEX_URL = '{url ?? _url}'\nImport-Module '{Paths.Module}'\n{script}");
        // Typed results are unwrapped so tests can cast DTOs directly. PSCustomObject results stay
        // PSObject so their Properties can be read.
        var output = ps.Invoke().Select(o => o.BaseObject is PSCustomObject ? o : o.BaseObject).ToList();
        // Errors from WriteError land in the error stream instead of making Invoke throw.
        return (output, ps.Streams.Error.ToList());
    }

    List<object> Ok(string script)
    {
        var (output, errors) = Run(script);
        Assert.Empty(errors);
        return output;
    }

    [Fact]
    public void GetClientGivesThisClientsNode()
    {
        var client = (PSObject)Ok("Get-MvClient").Single();
        Assert.Equal("Client 1", client.Properties["Name"].Value);
        Assert.Equal((6, 5), (client.Properties["Id"].Value, client.Properties["ParentId"].Value));
        // The path runs from the root down, each name preceded by a slash.
        Assert.Equal("/Organization/Demo Customer/demo.customer.com/Computer/Clients/Client 1", client.Properties["Path"].Value);
        // Details come back converted to a Hashtable, not as a list.
        Assert.IsType<Hashtable>(client.Properties["Details"].Value);
    }

    [Fact]
    public void PipedDetailsGoInOnePostAndReadBackAsHashtable()
    {
        // -Clear empties the details before the three piped objects are written. The output echoes
        // them as DetailDto, in order.
        var written = Ok("'a','b','c' | % { [pscustomobject]@{ Name = $_; Value = \"v$_\"; Category = 'Test' } } | Set-MvClientDetails -Clear");
        Assert.Equal(["a", "b", "c"], written.Cast<DetailDto>().Select(d => d.Name));
        var details = (Hashtable)Ok("Get-MvClientDetails").Single();
        Assert.Equal(new[] { "a", "b", "c" }, details.Keys.Cast<string>().Order());
        Assert.Equal("vb", details["b"]);

        // Writing b again with the same Category replaces it. Writing d with another category adds
        // a fourth key.
        Ok("Set-MvClientDetails -Name b -Value new -Category Test; Set-MvClientDetails -Name d -Value vd -Category Other");
        details = (Hashtable)Ok("Get-MvClientDetails").Single();
        Assert.Equal(new[] { "a", "b", "c", "d" }, details.Keys.Cast<string>().Order());
        Assert.Equal("new", details["b"]);
        // Positional arguments bind as Name, Value and Category. -Clear leaves only x, read back
        // through Get-MvClient's Details.
        Assert.Equal(["x"], ((Hashtable)((PSObject)Ok("Set-MvClientDetails x y Test -Clear | Out-Null; Get-MvClient").Single()).Properties["Details"].Value).Keys.Cast<string>());
    }

    [Fact]
    public void MembershipListsGroupAndPolicy()
    {
        // The client belongs to group Everyone (node 8) and policy Standard Policy (node 10), in
        // that order.
        Assert.Equal(["Everyone", "Standard Policy"], Ok("Get-MvClientMembership").Cast<AddHierarchyResponse>().Select(n => n.Name));
    }

    [Fact]
    public void JobLifecycleShowsInJobsAndPolicyResult()
    {
        var job = (HierarchyJobResponse)Ok("New-MvClientJob -PackageId 12 -Revision 1 -PolicyId 10 -JobState Running -Text started").Single();
        Assert.Equal((12, 1, 10, JobStatus.Running, "started"), (job.PackageId, job.PackageRevision, job.PolicyId, job.JobState, job.Text));
        // The server fills in the names, and revision 1's version parts 1, 0, 0 give 1.0.0.
        Assert.Equal(("Client 1", "Software Package 1", "1.0.0"), (job.ComputerName, job.PackageName, job.PackageVersion));

        var set = (HierarchyJobResponse)Ok($"Set-MvClientJob -JobId {job.JobId} -Progress 100 -JobState Success -PackageState Present -ResetJobAction").Single();
        // Only the parameters that are given change, so Text keeps started. -ResetJobAction sets
        // JobAction back to None.
        Assert.Equal((100, JobStatus.Success, PackageState.Present, JobAction.None, "started"), (set.Progress, set.JobState, set.PackageState, set.JobAction, set.Text));
        Assert.Contains(Ok("Get-MvClientJobs").Cast<HierarchyJobResponse>(), j => j.JobId == job.JobId && j.Progress == 100);

        var row = Ok("Get-MvClientPolicyResult").Cast<PolicyResultsetResponse>().Single(r => r.PackageId == 12);
        // The row joins the job's installed revision 1 with package 12's latest revision 2 and its
        // Version variable 1.1.0.
        Assert.Equal((10, "Standard Policy", 1, 2, "1.1.0", PackageState.Present), (row.PolicyId, row.PolicyName, row.PackageRevision, row.PackageLatestRevision, row.PackageVersion, row.PackageState));

        // The job object piped from Get-MvClientJobs binds to Remove-MvClientJob by its JobId.
        Ok($"Get-MvClientJobs | Where-Object JobId -eq {job.JobId} | Remove-MvClientJob");
        Assert.DoesNotContain(Ok("Get-MvClientJobs").Cast<HierarchyJobResponse>(), j => j.JobId == job.JobId);

        // Positional arguments bind as policy 10, package 13 and revision 1. The second command
        // removes that job by package and revision instead of by id.
        Ok("New-MvClientJob 10 13 1 | Out-Null; Remove-MvClientJob -PackageId 13 -Revision 1");
        Assert.DoesNotContain(Ok("Get-MvClientJobs").Cast<HierarchyJobResponse>(), j => j.PackageId == 13);
    }

    [Fact]
    public void PackageVariablesByIdOrNameSortedByName()
    {
        var byName = (SortedDictionary<string, object>)Ok("Get-MvPackageVariables -Name 'Software Package 1'").Single();
        // Keys come back sorted, not in the order they were inserted.
        Assert.Equal(["PackageDeveloperPath", "PackageReleasePath", "Version"], byName.Keys);
        Assert.Equal("1.1.0", byName["Version"]);
        Assert.Equal("2.0.0", ((SortedDictionary<string, object>)Ok("Get-MvPackageVariables -Id 13").Single())["Version"]);
    }

    [Fact]
    public void ClientPackagesGiveTheLatestReleases()
    {
        var releases = Ok("Get-MvClientPackages").Cast<PackageReleaseResponse>().ToList();
        // Gives one release per assigned package, the latest one: package 12's revision 2 (1.1.0),
        // then package 13's revision 1 (2.0.0).
        Assert.Equal([(2, "1.1.0"), (1, "2.0.0")], releases.Select(r => (r.Revision, r.GetVersion())));
    }

    [Fact]
    public void FailuresAreNonTerminatingErrorsWithEveryMessage()
    {
        // Port 1 refuses the connection. The string 'went on' still reaches the output, which
        // shows the error did not stop the script.
        var (output, errors) = Run("Get-MvClient; 'went on'", "http://127.0.0.1:1");
        Assert.Equal(["went on"], output);
        var error = Assert.Single(errors);
        // Inner messages are expected on a new line after the outer one.
        Assert.Contains("\r\n Connection refused", error.Exception.Message);

        (output, errors) = Run("Get-MvPackageVariables -Name nothing; Set-MvClientJob -JobId 99999 -Progress 1; Remove-MvClientJob -JobId 99999");
        Assert.Empty(output);
        // Each failing cmdlet writes exactly one error, and none of them writes output.
        Assert.Equal(3, errors.Count);
        Assert.All(errors, e => Assert.Contains("404", e.Exception.Message));
    }
}
