using ValvoVex.Contract;
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Type flags can combine, so Computer | User applies to both kinds of node.
/// </summary>
public interface IVariable : ITypedEntity<VariableType>
{
    /// <summary>
    /// Optional.
    /// </summary>
    string? Description { get; }
    /// <summary>
    /// Friendly string, e.g. external secret.
    /// </summary>
    /// <remarks>
    /// Note: parent DefaultValue of type string.
    /// </remarks>
    string? DisplayDefaultValue { get; }

    /// <summary>
    /// Value assigned if no value is found in the subordinate hierarchies.
    /// </summary>
    /// <remarks>
    /// Note: can be string or boolean, but declared as string.
    /// </remarks>
    string? DefaultValue { get; }
    /// <summary>
    /// Built-in in the MIS engine, cannot be removed.
    /// </summary>
    bool IsBuiltIn { get; set; }
    /// <summary>
    /// Variable visible everywhere instead of only in the assigned hierarchies.
    /// </summary>
    bool IsGlobal { get; set; }
    /// <summary>
    /// Type of the value, string, int or boolean.
    /// </summary>
    VariableValueType ValueType { get; set; }
    /// <summary>
    /// Number of values assigned to hierarchies.
    /// </summary>
    /// <returns></returns>
    int AssignmentCount();
}
