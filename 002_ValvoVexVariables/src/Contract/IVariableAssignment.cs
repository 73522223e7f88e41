using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

public interface IVariableAssignment
{
    /// <summary>
    /// Optional
    /// </summary>
    string? CurrentValue { get; set; }
    /// <summary>
    /// Friendly string, e.g. external secret
    /// </summary>
    string? DisplayValue { get; set; }
    /// <summary>
    /// Lookup of the effective value walks the hierarchies and uses the first assignment, falling
    /// back to the default value of the variable.
    /// </summary>
    int VariableId { get; }
    /// <summary>
    /// Id of the assigned hierarchy.
    /// </summary>
    int HierarchyId { get; }
    /// <summary>
    /// Must match ValueType of the variable so CurrentValue parses to the right type.
    /// </summary>
    VariableValueType ValueType { get; }
    /// <summary>
    /// Points to <see cref="ISecretAddable"/> for Secret.
    /// </summary>
    string? Configuration { get; set; }
}
