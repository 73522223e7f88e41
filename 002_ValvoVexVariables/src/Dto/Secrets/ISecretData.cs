using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Dto.Secrets;

public interface ISecretData
{
    /// <summary>
    /// For password and credential.
    /// </summary>
    string? UserName { get; set; }
    /// <summary>
    /// Password, etc.
    /// </summary>
    string? CurrentValue { get; set; }
    /// <summary>
    /// Additional value, can be used for encryption.
    /// </summary>
    string? Additional1 { get; set; }
    /// <summary>
    /// Extra values whose meaning depends on SecretType.
    /// </summary>
    string? Additional2 { get; set; }
    string? Additional3 { get; set; }
    /// <summary>
    /// Decides which of the other fields are filled.
    /// </summary>
    SecretType SecretType { get; set; }
}
