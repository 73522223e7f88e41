/*
 * Payload that names a secret and supplies an optional key, secret value and up to three extra
 * fields.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace ValvoVex.Variables.Dto.Secrets;

public record AssignSecretRequest
{
    public required string Name { get; set; }

    public string? KeyValue { get; set; }

    public string? SecretValue { get; set; }

    public string? Additional1 { get; set; }

    public string? Additional2 { get; set; }

    public string? Additional3 { get; set; }
}
