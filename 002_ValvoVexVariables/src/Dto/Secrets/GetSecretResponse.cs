/*
 * Secret details returned to callers: the type, key, user name, current value and three extra
 * slots.
 */
using ValvoVex.Variables.Contract;


namespace ValvoVex.Variables.Dto.Secrets;

public record GetSecretResponse
{
    /// <summary>
    /// Written as the enum member name rather than its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public SecretType SecretType { get; set; }

    public string? Key { get; set; }

    public string? UserName { get; set; }

    public string? CurrentValue { get; set; }

    public string? Additional1 { get; set; }

    public string? Additional2 { get; set; }

    public string? Additional3 { get; set; }
}
