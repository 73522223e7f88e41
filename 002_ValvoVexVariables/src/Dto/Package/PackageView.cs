/*
 * Wraps an IPackage as a read-only view that passes name, id, type, variables and revisions
 * straight through. Paths and version are looked up by key in the package's Variables on each
 * read. The highest revision is computed once and then cached.
 */
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Dto.Package;

public class PackageView
{
    private readonly IPackage package;
    private PackageReleaseResponse? _currentRevision;

    public PackageView(IPackage package)
    {
        this.package = package;
    }

    public string? Name { get { return package.Name; } }

    public int? Id { get { return package.Id; } }

    public HierarchyType Type { get { return package.Type; } }

    public string PackageDeveloperPath
    {
        get { return getValue(nameof(PackageDeveloperPath)); }
    }

    public string PackageReleasePath
    {
        get { return getValue(nameof(PackageReleasePath)); }
    }

    public int Revision
    {
        get { return getRevision(); }
    }

    public string Version
    {
        get { return getVersion(); }
    }

    public SortedDictionary<string, object?>? Variables { get { return package.Variables; } }

    public IEnumerable<PackageReleaseResponse>? Revisions { get { return package.Revisions; } }

    private string getValue(string propname)
    {
        // A null dictionary, a missing key or a null value all give an empty string; any other
        // value is returned through ToString.
        return (Variables != null && Variables.ContainsKey(propname)) ? Variables[propname]?.ToString() ?? string.Empty : string.Empty;
    }

    private int getRevision()
    {
        if (Revisions != null && Revisions.Count() > 0)
        {
            if (_currentRevision == null)
            {
                // Sorting by Revision and taking the last item gives the highest number, e.g. 1,
                // 3, 2 gives 3. The result is cached on first read and never cleared, so later
                // changes to Revisions do not alter it.
                _currentRevision = Revisions.OrderBy(x => x.Revision).Last();
            }
            return _currentRevision.Revision;
        }
        // A null or empty revision list gives 0.
        return 0;
    }

    private string getVersion()
    {
        string str = getValue("Version");
        if (string.IsNullOrWhiteSpace(str))
        {
            // A missing, empty or whitespace-only Version reads as "0.0.0".
            str = "0.0.0";
        }
        return str;
    }

    public override string? ToString()
    {
        return Name;
    }
}
