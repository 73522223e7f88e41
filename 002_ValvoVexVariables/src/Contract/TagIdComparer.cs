using System.Collections.Generic;

namespace ValvoVex.Variables.Contract;

public sealed class TagIdComparer : IEqualityComparer<ITag>
{
    /// <summary>
    /// Two tags are equal when their Ids match, so two tags with null Ids also count as equal.
    /// </summary>
    public bool Equals(ITag? x, ITag? y) => x?.Id == y?.Id;
    /// <summary>
    /// A null Id hashes to 0, so the tags that Equals counts as equal share a hash.
    /// </summary>
    public int GetHashCode(ITag obj) => obj.Id.GetHashCode();
}
