global using System;
global using System.Collections.Generic;
global using System.ComponentModel.DataAnnotations;
global using System.Diagnostics.CodeAnalysis;
global using System.IO;
global using System.Linq;
global using System.Threading.Tasks;
global using Microsoft.AspNetCore.DataProtection;
global using Microsoft.Extensions.Logging;
global using Microsoft.Extensions.DependencyInjection;
global using ValvoVex;
global using ValvoVex.Extensions;
global using ValvoVex.Variables.Contract;
global using ValvoVex.Variables.Dto.Variables;
global using ValvoVex.Variables.Enums;
global using Newtonsoft.Json.Converters;
global using System.ComponentModel.DataAnnotations.Schema;
global using Newtonsoft.Json;
using Microsoft.AspNetCore.DataProtection;

namespace ValvoVex.Variables.Dto.Secrets;

/// <summary>
/// These global usings apply to every file in the project, not just this one.
/// </summary>
public record AddSecretRequest : ISecretAddable
{
    /// <summary>
    /// The star allows an empty Name to pass this check; spaces, punctuation and non-ASCII letters
    /// are rejected.
    /// </summary>
    [RegularExpression("^[a-zA-Z0-9]*$", ErrorMessage = "Only alphanumeric characters are allowed.")]
    public required string Name { get; set; }

    /// <summary>
    /// Serialises Type as its enum name, so renaming a SecretType member changes the JSON contract.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public SecretType Type { get; set; }

    public string? Description { get; set; }
}
