/*
 * Request body naming a variable and the optional, nullable value to assign to it.
 */
namespace ValvoVex.Variables.Dto.Variables;

public record AssignVariableRequest
{
    public required string Name { get; set; }

    public string? Value { get; set; }
}
