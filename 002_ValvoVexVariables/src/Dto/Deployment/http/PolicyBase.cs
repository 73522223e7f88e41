namespace ValvoVex.Variables.Dto.Deployment.http;

/// <summary>
/// The policy that a result row belongs to.
/// </summary>
public record PolicyBase
{
    public int? PolicyId { get; init; }

    public string? PolicyName { get; init; }
}
