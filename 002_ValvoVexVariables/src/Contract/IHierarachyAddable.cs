using ValvoVex.Contract;
using ValvoVex.Variables.Dto.Hierarchy;
using ValvoVex.Variables.Enums;
using System.Collections.Generic;

namespace ValvoVex.Variables.Contract;

/// <summary>
/// An object that can added under a hierarchy node.
/// </summary>
public interface IHierarachyAddable : ITypedEntity<HierarchyType>, IHierarchicalEntity
{
    /// <summary>
    /// Key value pair detail attributes.
    /// </summary>
    List<DetailDto> Details { get; }
}
