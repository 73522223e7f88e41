/*
 * One released revision of a package, with its three version parts, stage and audit fields for
 * release, approval and retirement.
 */
using VersionConverter = ValvoVex.Variables.Logic.VersionConverter;

namespace ValvoVex.Variables.Dto.Package;

public record PackageReleaseResponse
{
    public int Revision { get; set; }

    public int? SWMajorVersion { get; set; }

    public int? SWMinorVersion { get; set; }

    public int? SWBuildVersion { get; set; }

    public bool Enabled { get; set; }

    public int Stage { get; set; }

    public string? PackageHash { get; set; }

    public int HashCode { get; set; }

    public string? ReleasedBy { get; set; }

    public DateTime? ReleaseDate { get; set; }

    public string? ApprovedBy { get; set; }

    public DateTime? ApprovalDate { get; set; }

    public string? RetiredBy { get; set; }

    public DateTime? RetireDate { get; set; }

    /// <summary>
    /// Passes the three nullable parts to VersionConverter in major, minor, build order. The module
    /// tests read 1, 1, 0 back as 1.1.0 and 2, 0, 0 as 2.0.0.
    /// </summary>
    public string GetVersion() => VersionConverter.GetVersion([SWMajorVersion, SWMinorVersion, SWBuildVersion]);
}
