using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Definition for config properties for Secrets, e.g. new Secret.
/// </summary>
public interface ISecretAddable
{
    /// <summary>
    /// Optional free text; Name and Type are what define the secret.
    /// </summary>
    string? Description { get; set; }
    string Name { get; set; }
    SecretType Type { get; set; }
}
