using ValvoVex.Variables.Enums;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ValvoVex.Contract;
using ValvoVex.Variables.Contract;

namespace ValvoVex.Variables.Dto.Variables;

/// <summary>
/// Mirrors the level fields of VariableView without the variable data, giving one entry per
/// hierarchy level in the inheritance chain.
/// </summary>
public record StageView
{
    public string? InheritFrom { get; set; }

    public int HierarchyId { get; set; }

    /// <summary>
    /// Serialized as the enum name rather than its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public HierarchyType Type { get; set; }

    public int PriorityOrder { get; set; }

    public int Level { get; set; }

    public string? Name { get; set; }

    public string? CurrentValue { get; set; }
}

/// <summary>
/// Rich representation of a Variable including all Assignment and Level data for the node.
/// </summary>
public record VariableView : IVariableAssignment, IEntity
{
    /// <summary>
    /// The direct parent of this assignment (the assignment one level up).
    /// Identifies which level triggered this value via inheritance.
    /// Null when this is a direct node-level assignment.
    /// </summary>
    public string? InheritFrom { get; set; }

    /// <summary>Hierarchy node ID where this value was/is configured.</summary>
    public int HierarchyId { get; set; }

    /// <summary>Hierarchy type at the assigned node.</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public HierarchyType Type { get; set; }

    /// <summary>
    /// 0 = breadth node; positive = depth assignment level (higher = deeper).
    /// </summary>
    public int PriorityOrder { get; set; }

    /// <summary>Hierarchy depth level of the assigned node (0-indexed from root).</summary>
    public int Level { get; set; }

    /// <summary>The hierarchy node name at the assigned level. Populated by the depth query.</summary>
    public string? Name { get; set; }

    /// <summary>
    /// Exposed to callers through IEntity.Id as a nullable id.
    /// </summary>
    public int VariableId { get; set; }
    public string? CurrentValue { get; set; }
    public string? Description { get; set; }
    public VariableType VariableType { get; set; }
    public VariableValueType ValueType { get; set; }
    public string? Configuration { get; set; }

    // Exposes VariableId as the entity id
    int? IEntity.Id => VariableId;

    /// <summary>
    /// Separate from CurrentValue and set independently; nothing here derives one from the other.
    /// </summary>
    public string? DisplayValue { get; set; }

    /// <summary>
    /// Null Name gives an empty string, so ToString never returns null.
    /// </summary>
    public override string ToString() => Name ?? string.Empty;

    /// <summary>
    /// True only when every bit in flagsToCheck is set. Example: with VariableType = A|B, checking
    /// A|B is true and checking A|C is false. Passing zero always returns true.
    /// </summary>
    public bool HasFlag(VariableType flagsToCheck) =>
        (VariableType & flagsToCheck) == flagsToCheck;
}
