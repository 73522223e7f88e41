/*
 * Read-only name, value and category entry with a sort position.
 */
namespace ValvoVex.Variables.Contract;

public interface IDetail
{
    int? HierarchyDetailId { get; }
    string Name { get; }
    string Value { get; }
    string Category { get; }
    int SortOrder { get; }
}
