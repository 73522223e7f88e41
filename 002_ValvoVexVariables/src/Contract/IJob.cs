using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// A deployment job of one package revision on one computer under one policy.
/// </summary>
public interface IJob : IMvStatus
{
    /// <summary>
    /// The unique key
    /// </summary>
    int? JobId { get; }
    int? ComputerId { get; }
    int? PackageRevision { get; }
    int? PackageId { get; }
    int? PolicyId { get; }
    /// <summary>
    /// Error or log messages.
    /// </summary>
    string Text { get; set; }

    PackageState? PackageState { get; set; }
    /// <summary>
    /// Action requested for the job; None means no request is pending.
    /// </summary>
    JobAction? JobAction { get; set; }
    /// <summary>
    /// Position in the installation order of the policy.
    /// </summary>
    int? PackageSortOrder { get; }
}
