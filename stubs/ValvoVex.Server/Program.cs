// Stand-in for the ValvoVex server, which is not in this repository: a plain in-memory server with
// just the /client routes that the PowerShell cmdlets call. It answers for one client, picked by
// the setting --client NAME (default Client 1), and keeps its data only while it runs.
using Const = ValvoVex.Variables.Const.Nodes;
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Dto.Deployment.http;
using ValvoVex.Variables.Dto.Hierarchy;
using ValvoVex.Variables.Dto.Jobs;
using ValvoVex.Variables.Dto.Package;
using ValvoVex.Variables.Enums;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var data = new Data(builder.Configuration["client"] ?? Const.CLIENT1);

app.MapGet("/api/hierarchies/client", () => data.Locked(d => new[] { d.View(d.Client) }));
app.MapGet("/api/hierarchydetails/client", () => data.Locked(d => d.Client.Details.ToArray()));
app.MapPost("/api/hierarchydetails/client", (HierarchyDetailRequest request) => data.Locked(d => d.SetDetails(request)));
app.MapGet("/api/hierarchymembers/client", () => data.Locked(d => d.MemberOf().Select(d.View).ToArray()));
app.MapGet("/api/policies/resultset/client", () => data.Locked(d => d.ResultSet().ToArray()));
app.MapGet("/api/jobs/client", () => data.Locked(d => d.ClientJobs().Select(d.Describe).ToArray()));
app.MapPost("/api/jobs/client", (HierarchyJobRequest request) => data.Locked(d => d.SaveJob(request)));
app.MapDelete("/api/jobs/client/{id:int}", (int id) => data.Locked(d =>
    d.Jobs.RemoveAll(j => j.JobId == id && j.ComputerId == d.Client.Id) > 0 ? Results.Ok() : Results.NotFound($"Job {id} not found.")));
app.MapDelete("/api/jobs/client", (int packageId, int revision) => data.Locked(d =>
    d.Jobs.RemoveAll(j => j.ComputerId == d.Client.Id && j.PackageId == packageId && j.PackageRevision == revision) > 0
        ? Results.Ok() : Results.NotFound($"No job of package {packageId} revision {revision}.")));
app.MapGet("/api/variables/package", (int? id, string? name) => data.Locked(d =>
    d.Packages.FirstOrDefault(p => p.Id == id || p.Name == name) is { } package
        ? Results.Ok(package.Variables) : Results.NotFound($"Package {(object?)id ?? name} not found.")));
app.MapGet("/api/packages/client", () => data.Locked(d =>
    d.ClientPackages().Select(p => p.Revisions.First(r => r.Revision == new PackageView(p).Revision)).ToArray()));

app.Run();

/// <summary>
/// A node of the tree, with the members of a group or policy and the packages a policy assigns.
/// </summary>
sealed record Node(int Id, string Name, HierarchyType Type, int? ParentId)
{
    public List<DetailDto> Details { get; } = [];
    public List<int> Members { get; init; } = [];
    public List<int> Assigns { get; init; } = [];
}

sealed record Package(int? Id, string? Name, SortedDictionary<string, object> Variables, IEnumerable<PackageReleaseResponse> Revisions) : IPackage
{
    public HierarchyType Type => HierarchyType.Package;
}

sealed class Data
{
    public List<Node> Nodes { get; } = [];
    public List<Package> Packages { get; } = [];
    public List<HierarchyJobResponse> Jobs { get; } = [];
    public Node Client { get; }

    public Data(string client)
    {
        Add(1, Const.ORGNODE, HierarchyType.Root, null);
        Add(2, Const.DEMOCUST, HierarchyType.Customer, 1);
        Add(3, Const.DEMOOU, HierarchyType.DC, 2);
        Add(4, Const.COMPUTEROU, HierarchyType.OU, 3);
        Add(5, Const.CLIENTSOU, HierarchyType.OU, 4);
        Add(6, Const.CLIENT1, HierarchyType.Computer, 5).Details.Add(new DetailDto { Name = "OS", Value = "Windows 11", Category = "Inventory" });
        Add(7, Const.CLIENT2, HierarchyType.Computer, 5).Details.Add(new DetailDto { Name = "OS", Value = "Windows Server 2022", Category = "Inventory" });
        Nodes.Add(new Node(8, Const.EVERYONE, HierarchyType.Group, 3) { Members = [6, 7] });
        Add(9, Const.POLICIES, HierarchyType.PolicyContainer, 2);
        Nodes.Add(new Node(10, Const.STDPOLICY, HierarchyType.Policy, 9) { Members = [6, 7], Assigns = [12, 13] });
        Add(11, Const.GLOBALSWREPO, HierarchyType.GlobalSWRepo, 1);
        AddPackage(12, Const.DEMOSW1, "1.1.0", Release(1, 1, 0, 0), Release(2, 1, 1, 0));
        AddPackage(13, Const.DEMOSW2, "2.0.0", Release(1, 2, 0, 0));
        Client = Nodes.FirstOrDefault(n => n.Name == client && n.Type == HierarchyType.Computer)
            ?? throw new ArgumentException($"No computer named {client}.");
    }

    public T Locked<T>(Func<Data, T> action)
    {
        lock (this) return action(this);
    }

    Node Add(int id, string name, HierarchyType type, int? parentId)
    {
        var node = new Node(id, name, type, parentId);
        Nodes.Add(node);
        return node;
    }

    void AddPackage(int id, string name, string version, params PackageReleaseResponse[] revisions)
    {
        Add(id, name, HierarchyType.Package, 11);
        var path = $@"\\repo\packages\{name}";
        Packages.Add(new Package(id, name, new SortedDictionary<string, object>
        {
            ["Version"] = version,
            ["PackageDeveloperPath"] = path + @"\dev",
            ["PackageReleasePath"] = path + @"\release",
        }, revisions));
    }

    static PackageReleaseResponse Release(int revision, int major, int minor, int build) => new()
    {
        Revision = revision, SWMajorVersion = major, SWMinorVersion = minor, SWBuildVersion = build,
        Enabled = true, ReleasedBy = "admin", ReleaseDate = new DateTime(2026, 1, revision, 0, 0, 0, DateTimeKind.Utc)
    };

    Node? Find(int? id) => Nodes.FirstOrDefault(n => n.Id == id);

    string PathOf(Node node) => (Find(node.ParentId) is { } parent ? PathOf(parent) : "") + "/" + node.Name;

    public AddHierarchyResponse View(Node node) => new()
    {
        HierarchyId = node.Id, Name = node.Name, Type = node.Type, ParentId = node.ParentId,
        ParentName = Find(node.ParentId)?.Name, Path = PathOf(node), BranchId = 1, Details = [.. node.Details]
    };

    public IEnumerable<Node> MemberOf() => Nodes.Where(n => n.Members.Contains(Client.Id));

    IEnumerable<Node> Policies() => MemberOf().Where(n => n.Type == HierarchyType.Policy);

    public IEnumerable<Package> ClientPackages() =>
        Policies().SelectMany(p => p.Assigns).Distinct().Select(id => Packages.First(p => p.Id == id));

    public IEnumerable<HierarchyJobResponse> ClientJobs() => Jobs.Where(j => j.ComputerId == Client.Id);

    public AddHierarchyResponse SetDetails(HierarchyDetailRequest request)
    {
        if (request.clear) Client.Details.Clear();
        foreach (var detail in request.details)
        {
            Client.Details.RemoveAll(d => d.Category == detail.Category && d.Name == detail.Name);
            Client.Details.Add(detail);
        }
        return View(Client);
    }

    public IEnumerable<PolicyResultsetResponse> ResultSet() =>
        from policy in Policies()
        from package in policy.Assigns.Select((id, index) => (Package: Packages.First(p => p.Id == id), Order: index))
        let view = new PackageView(package.Package)
        let job = ClientJobs().LastOrDefault(j => j.PackageId == package.Package.Id)
        select new PolicyResultsetResponse
        {
            PolicyId = policy.Id, PolicyName = policy.Name, ComputerId = Client.Id, ComputerName = Client.Name,
            PackageId = view.Id, PackageName = view.Name, PackageSortOrder = package.Order,
            PackageLatestRevision = view.Revision, PackageVersion = view.Version,
            PackageRevision = job?.PackageRevision, PackageState = job?.PackageState, LastModified = job?.Modified
        };

    public IResult SaveJob(HierarchyJobRequest request)
    {
        var now = DateTime.UtcNow;
        HierarchyJobResponse job;
        if (request.JobId is null)
        {
            job = new HierarchyJobResponse
            {
                JobId = Jobs.Select(j => j.JobId ?? 0).DefaultIfEmpty().Max() + 1, ComputerId = Client.Id,
                PackageId = request.PackageId, PackageRevision = request.PackageRevision, PolicyId = request.PolicyId,
                JobAction = request.JobAction ?? JobAction.None, Created = now
            };
            Jobs.Add(job);
        }
        else if (ClientJobs().FirstOrDefault(j => j.JobId == request.JobId) is { } found) job = found;
        else return Results.NotFound($"Job {request.JobId} not found.");

        job.PackageSortOrder = request.PackageSortOrder ?? job.PackageSortOrder;
        job.Progress = request.Progress ?? job.Progress;
        job.JobState = request.JobState ?? job.JobState;
        job.Text = request.Text ?? job.Text;
        job.PackageState = request.PackageState ?? job.PackageState;
        job.JobAction = request.JobAction ?? job.JobAction;
        job.Modified = now;
        return Results.Ok(Describe(job));
    }

    public HierarchyJobResponse Describe(HierarchyJobResponse job)
    {
        var package = Packages.FirstOrDefault(p => p.Id == job.PackageId);
        var release = package?.Revisions.FirstOrDefault(r => r.Revision == job.PackageRevision);
        return job with
        {
            ComputerName = Find(job.ComputerId)?.Name, PackageName = package?.Name,
            PackageVersionMajor = release?.SWMajorVersion, PackageVersionMinor = release?.SWMinorVersion, PackageVersionBuild = release?.SWBuildVersion
        };
    }
}
