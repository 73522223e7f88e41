/*
 * A contract exposing two nullable collections of T: Members and MemberOf.
 */
namespace ValvoVex.Contract;

public interface IMembership<T>
{
    public ICollection<T>? Members { get; }
    public ICollection<T>? MemberOf { get; }
}
