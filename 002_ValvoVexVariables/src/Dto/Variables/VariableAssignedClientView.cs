/*
 * View of one variable assigned to a hierarchy, pairing hierarchy and variable identity with the
 * value, value type, configuration and display text.
 */
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Dto.Variables;

public record VariableAssignedClientView : IVariableAssignment
{
    public string? HierarchyName { get; set; }

    public int HierarchyId { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public HierarchyType Type { get; set; }


    public string? VariableName { get; set; }

    public int VariableId { get; set; }

    public string? CurrentValue { get; set; }


    public string? Description { get; set; }

    public int? BranchId { get; set; }

    public VariableValueType ValueType { get; set; }

    public string? Configuration { get; set; }

    public string? DisplayValue { get; set; }



    /// <summary>
    /// Displays as the variable name, or as an empty string when that is null.
    /// </summary>
    public override string ToString() => VariableName ?? string.Empty;
}
