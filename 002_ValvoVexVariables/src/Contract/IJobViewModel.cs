using System;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Adds display fields to a job; the local times are derived from Created and Modified.
/// </summary>
public interface IJobViewModel : IJob, IMvStatus
{
    DateTime? CreatedAsLocal { get; }
    DateTime? ModifiedAsLocal { get; }
    string ComputerName { get; }
    string PackageName { get; }
    /// <summary>
    /// Latest package release.
    /// </summary>
    string PackageVersion { get; }
    DateTime? Created { get; }
    /// <summary>
    /// Last modified.
    /// </summary>
    DateTime? Modified { get; set; }
}
