namespace ValvoVex.Variables.Dto.DSM;

/// <summary>
/// State of the import.
/// </summary>
public enum ImportStateType
{
    /// <summary>
    /// None comes last, so it is not the default value; a new variable of this type is Busy.
    /// </summary>
    Busy,
    Success,
    Failed,
    Aborted,
    None
}
