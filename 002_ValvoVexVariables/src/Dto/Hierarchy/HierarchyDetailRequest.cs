/*
 * Pairs a clear flag with detail entries. The details list defaults to empty.
 */
using ValvoVex.Variables.Contract;

using System.Collections.Generic;

namespace ValvoVex.Variables.Dto.Hierarchy
{
  public record HierarchyDetailRequest
  {
    public bool clear {  get; set; }
    public List<DetailDto> details { get; set; } = [];
  }
}
