/*
 * Settable, nullable progress and job status, which IJob inherits.
 */
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

public interface IMvStatus
{
    int? Progress { get; set; }
    JobStatus? JobState { get; set; }
}
