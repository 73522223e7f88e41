/*
 * Builds trees from flat collections in two ways. GenerateTree fills the Children of IEntityTree
 * items by matching parent ids. ToTree groups items under their parent in a lookup and wraps them
 * in Tree nodes that link back to their parent. Flatten and GetParents walk such trees downward
 * and upward.
 */
using System.Collections;
using ValvoVex.Contract;

namespace ValvoVex.Variables.Extensions;

public static class TreeExtensions
{
    /// <summary>
    /// Lazy: each Children value is itself an unevaluated GenerateTree call, so every level rescans
    /// the whole collection each time it is enumerated. Top-level items are those whose parent id
    /// equals root_id, which is default(K) when omitted.
    /// </summary>
    public static IEnumerable<T> GenerateTree<T, K>(
        this IEnumerable<T> collection,
        Func<T, K> id_selector,
        Func<T, K> parent_id_selector,
        K root_id = default) where T : IEntityTree<T>
    {
        foreach (var c in collection.Where(c => EqualityComparer<K>.Default.Equals(parent_id_selector(c), root_id)))
        {
            c.Children = collection.GenerateTree(id_selector, parent_id_selector, id_selector(c));
            yield return c;
        }
    }
    
    public static IEnumerable<TNode> Flatten<TNode>(this IEnumerable<TNode> nodes, Func<TNode, IEnumerable<TNode>> childrenSelector)
    {
        if (nodes == null)
            throw new ArgumentNullException(nameof(nodes));

        // Each node's descendants come before the nodes themselves; for A with child B the result
        // is B, A.
        return nodes.SelectMany(c => childrenSelector(c).Flatten(childrenSelector)).Concat(nodes);
    }
    /// <summary>
    /// Transforms a list into a tree structure of <see cref="ITree{T}"/> nodes
    /// </summary>
    /// <param name="items">The flat collection to transform</param>
    /// <param name="parentSelector">Criteria for matching child item to parents. For example:
    /// <code>(parent, child) => parent.Id == child.ParentId</code></param>
    /// <typeparam name="T">The type of item stored within tree nodes</typeparam>
    public static ITree<T> ToTree<T>(this IList<T> items, Func<T, T, bool> parentSelector)
    {
        if (items == null)
            throw new ArgumentNullException(nameof(items));

        // Each item is keyed by the first item that parentSelector accepts as its parent, or by
        // default when none does, so top-level items share the default key.
        var lookup = items.ToLookup(
            keySelector: item => items.FirstOrDefault(parent => parentSelector(parent, item)),
            elementSelector: child => child);

        return Tree<T>.FromLookup(lookup);
    }

    /// <summary>
    /// Walks up tree finding every parent
    /// </summary>
    /// <param name="parentNodes">parent nodes that were found</param>
    public static List<T> GetParents<T>(this ITree<T> node, List<T>? parentNodes = null)
        where T : class
    {
        while (true)
        {
            parentNodes ??= [];
            // Stops at a parent whose Data is null, so a ToTree root with default Data is not
            // added; the list runs from the nearest parent upward.
            if (node?.Parent?.Data == null) return parentNodes;
            parentNodes.Add(node.Parent.Data);
            node = node.Parent;
        }
    }

    internal class Tree<T> : ITree<T>
    {
        public T Data { get; }
        public ITree<T>? Parent { get; private set; }
        public ICollection<ITree<T>> Children { get; }
        public bool IsRoot { get { return Parent == null; } }
        public bool IsLeaf { get { return Children.Count == 0; } }
        public int Level { get { return IsRoot ? 0 : Parent!.Level + 1; } }

        Tree(T data)
        {
            Children = new LinkedList<ITree<T>>();
            Data = data;
        }

        public static Tree<T> FromLookup(ILookup<T, T> lookup)
        {
            // With exactly one key, the root takes that key as its Data. Otherwise its Data is
            // default, and its children are the items grouped under the default key.
            var root = new Tree<T>(lookup.Count == 1 ? lookup.First().Key : default!);
            root.LoadChildren(lookup);
            return root;
        }

        void LoadChildren(ILookup<T, T> lookup)
        {
            foreach (var item in lookup[Data])
            {
                var node = new Tree<T>(item) { Parent = this };
                Children.Add(node);
                node.LoadChildren(lookup);
            }
        }
    }

    public interface ITree<T>
    {
        T Data { get; }
        ITree<T>? Parent { get; }
        ICollection<ITree<T>> Children { get; }
        bool IsRoot { get; }
        bool IsLeaf { get; }
        int Level { get; }
    }
}
