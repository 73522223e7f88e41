/*
 * Two contracts: one exposes a nullable parent id, and a generic variant adds the parent object.
 */
namespace ValvoVex.Contract;

public interface IHierarchicalEntity : IEntity
{
    public int? ParentId { get; }
}

public interface IHierarchicalEntity<T> : IHierarchicalEntity
{
    public T? Parent { get; }
}
