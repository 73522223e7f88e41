/*
 * Finds the enum member named by the value via reflection and returns its T attribute, or null.
 */
using System.Reflection;

namespace ValvoVex.Variables.Enums;

public static class AttributeHelper
{
    public static T? GetAttribute<T>(this Enum value) where T : Attribute
    {
        var type = value.GetType();
        var field = type.GetField(value.ToString());
        return field?.GetCustomAttribute<T>();
    }
}
