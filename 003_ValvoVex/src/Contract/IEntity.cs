/*
 * The base entity contract: a read-only integer id that may be null.
 */
namespace ValvoVex.Contract;

public interface IEntity
{
    public int? Id { get; }
}
