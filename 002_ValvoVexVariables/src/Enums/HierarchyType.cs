using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValvoVex.Variables.Enums;

/// <summary>
/// Type of Node of MIS hierarchies.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum HierarchyType
{
    /// <summary>
    /// Values are stored numerically, and JSON writes them by name, so renaming breaks stored JSON
    /// and changing a number breaks stored rows.
    /// </summary>
    undefined = 0,

    /// <summary>
    /// Wildcard used in filters; no node has this type.
    /// </summary>
    Any = 5,

    // Software hierarchy
    Root = 10,
    GlobalSWRepo = 11,
    SWRepo = 12,

    //OU structure
    unknown = 20,
    Customer = 30,
    DC = 40,
    OU = 50,

    PolicyContainer = 53,
    Policy = 55,

    DynamicGroup = 58,

    Group = 60,

    TagContainer = 62,
    Tag = 64,

    /// <summary>
    /// Number lies between TagContainer and Tag, so a numeric order differs from the order written
    /// here.
    /// </summary>
    TagFolder = 63,

    SWContainer = 65,
    SWSet = 70,  // can be container for packages and sets

    User = 80,

    Computer = 90,

    Package = 100
}

/// <summary>
/// Subset of types that can be created with PowerShell, same as <see cref="HierarchyType"/>.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum HierarchyTypePSCreate
{
    /// <summary>Software Container</summary>
    GlobalSWRepo = 11,

    /// <summary>
    /// Numbers must equal the HierarchyType members of the same name, because values are converted
    /// by number.
    /// </summary>
    SWRepo = 12,

    //OU structure
    Customer = 30,
    DC = 40,
    OU = 50,

    Group = 60,

    SWContainer = 65,
    /// <summary>Software Set</summary>
    SWSet = 70,
    User = 80,
    Computer = 90,
    Package = 100
}
