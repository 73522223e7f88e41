using ValvoVex.Contract;
using ValvoVex.Variables.Enums;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// Entities representing hierarchy.
/// </summary>
public interface IHierarchy : ITypedEntity<HierarchyType>, IHierarchicalEntity
{
    /// <summary>
    /// Name of the parent hierarchy, e.g. ou=Customer1;ou=test, cn=Customer1
    /// </summary>
    string ParentName { get; }
    /// <summary>
    /// Path of the hierarchy, e.g. /Computer/TestUser1
    /// </summary>
    string Path { get; }
}
