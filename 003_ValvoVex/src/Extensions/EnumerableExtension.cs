/*
 * Extension helpers that collapse named entities to one item per non-blank name, sorted by name,
 * and that read a property's DisplayName attribute, falling back to the property's own name.
 */
using System.ComponentModel;
using System.Reflection;
using ValvoVex.Contract;

namespace ValvoVex.Extensions;

public static class EnumerableExtension
{
    public static IEnumerable<T> ToCurrentView<T>(this IEnumerable<T> list) where T : INamedEntity
    {
        // Deduplication happens first, so a repeated name yields only the last item seen. Sorting
        // uses the default string comparer on Name.
        return list.ToCurrentDic().Values.OrderBy(x => x.Name);
    }

    public static Dictionary<string, T> ToCurrentDic<T>(this IEnumerable<T> list) where T : INamedEntity
    {
        var dic = new Dictionary<string, T>();

        foreach (var item in list)
        {
           if (!string.IsNullOrWhiteSpace(item.Name))
           {
                // Indexer assignment overwrites, so for names "A", "B", "A" the second "A"
                // replaces the first. Null, empty and whitespace names are skipped.
                dic[item.Name] = item;
           }
        }

        return dic;
    }
}

public static class PropertyExtension
{
    public static string GetDisplayNameValue(this PropertyInfo property)
    {
        var displayName = property.GetCustomAttribute<DisplayNameAttribute>();
        return displayName == null ? property.Name : displayName.DisplayName;
    }
}
