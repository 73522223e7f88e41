/*
 * Extends a job request with computer, package, version and timestamp fields.
 */
using VersionConverter = ValvoVex.Variables.Logic.VersionConverter;
using System;

namespace ValvoVex.Variables.Dto.Jobs
{
  public record HierarchyJobResponse : HierarchyJobRequest
  {
    /// <summary>
    /// Id is read-only and returns JobId from the base request.
    /// </summary>
    public int? Id => JobId;
    public string? ComputerName { get; set; }
    public string? PackageName { get; set; }
    public int? PackageVersionMajor { get; set; }
    public int? PackageVersionMinor { get; set; }
    public int? PackageVersionBuild { get; set; }

    public string PackageVersion
    {
      get
      {
        // The version text is not stored. VersionConverter recomputes it from the three nullable
        // parts on each read.
        return VersionConverter.GetVersion(PackageVersionMajor, PackageVersionMinor, PackageVersionBuild);
      }
    }

    public DateTime? Created { get; set; }
    public DateTime? Modified { get; set; }
  }
}
