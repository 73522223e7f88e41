/*
 * Adds a nullable, read-only name to the id-bearing entity contract.
 */
namespace ValvoVex.Contract;

public interface INamedEntity : IEntity
{
    public string? Name { get; }
}
