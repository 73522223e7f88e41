using ValvoVex.Contract;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Tag placed in the hierarchy; HierarchyId is null when it is not placed under a node.
/// </summary>
public interface ITag : INamedEntity
{
    int? HierarchyId { get; }
    /// <summary>
    /// Optional, hex color code.
    /// </summary>
    string? Color { get; }
}
