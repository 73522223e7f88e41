using System.Collections.Generic;

namespace ValvoVex.Variables.Contract;

public sealed class TagIdComparer : IEqualityComparer<ITag>
{
    /// <summary>
    /// Two tags are equal when their Ids match, so two tags with null Ids also count as equal.
    /// </summary>
    public bool Equals(ITag? x, ITag? y) => x?.Id == y?.Id;
    /// <summary>
    /// Throws on a tag with a null Id, although Equals accepts such tags; set operations need every
    /// tag to carry an Id.
    /// </summary>
    public int GetHashCode(ITag obj) => obj.Id!.GetHashCode();
}
