/*
 * A tree-node contract: a parent link, a settable child sequence and a child check.
 */
namespace ValvoVex.Contract;

public interface IEntityTree<T> : IHierarchicalEntity<T>
{
    public IEnumerable<T>? Children { get; set; }
    public bool HasChildren();
}
