/*
 * Returned variable data; Name must be set at creation, and every other member may stay null.
 */
namespace ValvoVex.Variables.Dto.Variables;

public record VariableResponse
{
    public int? VariableId { get; set; }

    public required string Name { get; set; }

    public string? DefaultValue { get; set; }

    public string? Description { get; set; }
}
