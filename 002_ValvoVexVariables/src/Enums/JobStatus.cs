namespace ValvoVex.Variables.Enums;

/// <summary>
/// State of a job.
/// </summary>
public enum JobStatus
{
    /// <summary>Default</summary>
    unknown = 0,
    /// <summary>Not begun.</summary>
    NotStarted = 10,
    /// <summary>Currently running.</summary>
    Running = 20,
    /// <summary>Stopped by user.</summary>
    Aborted = 30,
    /// <summary>Succeeded.</summary>
    Success = 40,
    /// <summary>Failed to run job.</summary>
    Failed = 50
}
