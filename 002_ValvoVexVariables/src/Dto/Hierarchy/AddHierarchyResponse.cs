/*
 * Extends the add request with optional parent name, path and branch id, and inherits its empty
 * Details list.
 */
using ValvoVex.Variables.Enums;

using System.Diagnostics.CodeAnalysis;

namespace ValvoVex.Variables.Dto.Hierarchy
{
  public record AddHierarchyResponse : AddHierarchyRequest
  {
    public string? ParentName { get; init; }
    public string? Path { get; init; }
    public int? BranchId { get; init; }
  }
}
