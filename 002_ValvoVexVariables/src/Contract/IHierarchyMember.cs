using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Hierarchy entity that has a <see cref="State"/>, <see cref="SortOrder"/> and <see cref="Latest"/> properties.
/// </summary>
public interface IHierarchyMember : IHierarchy
{
    /// <summary>
    /// Latest revision number, paired with State and SortOrder for ordered installation.
    /// </summary>
    int Latest { get; set; }
    int SortOrder { get; set; }
    PackageState State { get; set; }
}
