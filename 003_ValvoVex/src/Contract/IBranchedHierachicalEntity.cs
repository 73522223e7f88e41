/*
 * Extends the parent-linked entity contract with a settable, nullable branch id.
 */
namespace ValvoVex.Contract;

public interface IBranchedHierachicalEntity : IHierarchicalEntity
{
    public int? BranchId { get; set; }
}
