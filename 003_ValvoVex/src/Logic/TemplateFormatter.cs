/*
 * Replaces {Name} placeholders in a string with values taken from member-access lambdas, from an
 * object's public instance properties, or from a dictionary. Every overload returns an empty
 * string for a null template. Each name and value pair goes through the same literal replacement
 * step, applied in sequence, so a later pair also sees text inserted by earlier ones.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace ValvoVex.Logic;

public static class TemplateFormatter
{
    public static string FormatWith<T>(this string template, Expression<Func<T>> expression)
    {
        if (template == null)
            return string.Empty;

        // The lambda is compiled and invoked on every call. A null result becomes an empty string
        // rather than the text "null".
        var (name, value) = ExtractNameAndValue(expression);
        return Replace(template, name, value);
    }

    public static string FormatWith(this string template, params LambdaExpression[] expressions)
    {
        if (template == null)
            return string.Empty;

        foreach (var expr in expressions)
        {
            var (name, value) = ExtractNameAndValue(expr);
            // Each replacement runs on the previous output, so a value that contains "{B}" is
            // itself replaced if a later expression supplies B.
            template = Replace(template, name, value);
        }

        return template;
    }

    public static string FormatWith(this string template, object values)
    {
        if (template == null)
            return string.Empty;

        if (values == null)
            return template;

        // Only public instance properties count: for new { Id = 5 }, "{Id}" becomes "5".
        // Properties the template doesn't mention are simply not found.
        var properties = values.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (var prop in properties)
        {
            var name = prop.Name;
            var value = prop.GetValue(values)?.ToString() ?? string.Empty;
            template = Replace(template, name, value);
        }
        return template;
    }

    public static string FormatWith(this string template, IDictionary<string, object> values)
    {
        if (template == null)
            return string.Empty;

        if (values == null)
            return template;

        // Keys are used verbatim as placeholder names, so a key of "id" does not match "{Id}".
        foreach (var kvp in values)
        {
            var name = kvp.Key;
            var value = kvp.Value?.ToString() ?? string.Empty;
            template = Replace(template, name, value);
        }
        return template;
    }

    private static (string name, string value) ExtractNameAndValue(LambdaExpression expr)
    {
        // Only a bare member access such as () => user.Name qualifies, and only the member's name,
        // Name, becomes the placeholder. A method call or any other body throws ArgumentException.
        if (expr.Body is not MemberExpression memberExpr)
            throw new ArgumentException("Expression must be a property or variable access", nameof(expr));

        var name = memberExpr.Member.Name;
        var value = expr.Compile().DynamicInvoke()?.ToString() ?? string.Empty;

        return (name, value);
    }

    private static string Replace(string template, string name, string value)
    {
        // Matching is exact and case-sensitive, and every occurrence is replaced. Placeholders
        // with no supplied value stay in the text unchanged.
        return template.Replace("{" + name + "}", value);
    }
}
