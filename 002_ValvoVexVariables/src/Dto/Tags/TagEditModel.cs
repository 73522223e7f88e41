/*
 * Mutable tag editing model; unlike TagDto it adds Description and HierarchyParentId.
 */
using ValvoVex.Variables.Contract;
using System.Diagnostics.CodeAnalysis;

namespace ValvoVex.Variables.Dto.Tags;

public class TagEditModel : ITag
{
    public int? Id { get; set; }

    public string? Description { get; set; }

    public string? Color { get; set; }

    public int? HierarchyId { get; set; }

    public int? HierarchyParentId { get; set; }

    /// <summary>
    /// Starts as an empty string, not null.
    /// </summary>
    public string Name { get; set; } = string.Empty;
}
