namespace ValvoVex.Variables.Enums;

/// <summary>
/// Gaps between values leave room for more types; the values are stored, so do not renumber them.
/// </summary>
public enum VariableValueType
{
    /// <summary>
    /// String value.
    /// </summary>
    String = 0,

    /// <summary>
    /// Integer value.
    /// </summary>
    Int = 10,

    /// <summary>
    /// Boolean value.
    /// </summary>
    Bool = 20,

    /// <summary>
    /// Dropdown value (Option selected from a picklist).
    /// </summary>
    Dropdown = 40
}
