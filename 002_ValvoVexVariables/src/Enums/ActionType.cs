namespace ValvoVex.Variables.Enums;

/// <summary>
/// Type of edit actions.
/// </summary>
public enum ActionType
{
    /// <summary>
    /// Edit action that the UI applies to a tree node.
    /// </summary>
    Add,
    Move,
    Delete,
    Edit
}
