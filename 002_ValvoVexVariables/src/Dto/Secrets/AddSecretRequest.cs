/*
 * Input for creating a secret: a name, a type and an optional description.
 */
namespace ValvoVex.Variables.Dto.Secrets;

public record AddSecretRequest : ISecretAddable
{
    /// <summary>
    /// This pattern also matches an empty name, and any space or punctuation fails it.
    /// </summary>
    [RegularExpression("^[a-zA-Z0-9]*$", ErrorMessage = "Only alphanumeric characters are allowed.")]
    public required string Name { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public SecretType Type { get; set; }

    public string? Description { get; set; }
}
