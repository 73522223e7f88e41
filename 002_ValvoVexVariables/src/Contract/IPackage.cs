using ValvoVex.Contract;
using ValvoVex.Variables.Dto.Package;
using ValvoVex.Variables.Enums;
using System.Collections.Generic;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// MetaData Top-Level Package
/// </summary>
public interface IPackage : ITypedEntity<HierarchyType>
{
    /// <summary>
    /// Assigned variables to the package.
    /// </summary>
    /// /// <remarks>
    /// Maps from MD Package:PropertyNames.
    /// </remarks>
    SortedDictionary<string, object> Variables { get; }

    /// <summary>
    /// Package Revisions, latest to oldest.
    /// </summary>
    /// /// <remarks>
    /// Maps from MD Package:Releases.Release.
    /// </remarks>
    IEnumerable<PackageReleaseResponse> Revisions { get; }
}
