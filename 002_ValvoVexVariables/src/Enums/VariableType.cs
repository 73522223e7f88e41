using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace ValvoVex.Variables.Enums;

/// <summary>
/// Type of Variable <see cref="ValvoVex.Variables.Contract.IVariable"/>, enabling <see cref="FlagsAttribute"/>.
/// </summary>
[Flags]
[JsonConverter(typeof(StringEnumConverter))]
public enum VariableType
{
    /// <summary>
    /// No specific Type, Any or undefined.
    /// </summary>
    Structure = 0,
    /// <summary>
    /// Structure is 0, so a test with HasFlag(Structure) is always true.
    /// </summary>
    Computer = 1,
    User = 2,
    Package = 4
}
