namespace ValvoVex.Variables.Contract;

/// <summary>
/// Links a secret to one hierarchy node by id.
/// </summary>
public interface ISecretAssignment
{
    /// <summary>
    /// Id of the assigned Secret.
    /// </summary>
    int SecretId { get; }
    /// <summary>
    /// Id of the hierarchy the Secret is assigned to.
    /// </summary>
    int HierarchyId { get; }
}
