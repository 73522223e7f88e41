/*
 * Carries one job's ids, package revision and sort order, progress text, action and states as
 * nullable properties, so any field can be left unset. It serves as both IMvStatus and IJob.
 */
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValvoVex.Variables.Dto.Jobs;

public record HierarchyJobRequest : IMvStatus, IJob
{
    public int? JobId { get; set; }

    public int? ComputerId { get; set; }

    public int? PackageId { get; set; }

    public int? PolicyId { get; set; }

    public int? PackageRevision { get; set; }

    public int? PackageSortOrder { get; set; }

    public string? Text { get; set; }

    public int? Progress { get; set; }

    public JobAction? JobAction { get; set; }

    /// <summary>
    /// Newtonsoft reads and writes this and PackageState as the enum member's name rather than its
    /// number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public JobStatus? JobState { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public PackageState? PackageState { get; set; }
}
