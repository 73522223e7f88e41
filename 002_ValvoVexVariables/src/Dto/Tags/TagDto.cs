/*
 * Positional tag record whose two ids may be null.
 */
using ValvoVex.Variables.Contract;

namespace ValvoVex.Variables.Dto.Tags;

public record TagDto(int? Id, int? HierarchyId, string Name, string Color) : ITag;
