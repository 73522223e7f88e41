/*
 * Holds one named detail value within a category. Name and Category must be set at creation, and
 * SortOrder defaults to zero.
 */
using ValvoVex.Variables.Contract;

using System.Diagnostics.CodeAnalysis;

namespace ValvoVex.Variables.Dto.Hierarchy
{
  public record DetailDto : IDetail
  {
    public int? HierarchyDetailId { get; set; }
    public required string Name { get; set; }
    public string? Value { get; set; }
    public required string Category { get; set; }
    public int SortOrder { get; set; } = 0;
  }
}
