/*
 * Extends the add request with a nullable Id, so the same shape also satisfies ISecret.
 */
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Enums;
using System.Diagnostics.CodeAnalysis;

namespace ValvoVex.Variables.Dto.Secrets;

public record AddSecretResponse : AddSecretRequest, ValvoVex.Variables.Contract.ISecret
{
    public int? Id { get; set; }
}
