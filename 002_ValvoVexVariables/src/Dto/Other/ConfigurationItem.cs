/*
 * Key and value pair for a configuration list that is stored as a JSON array string. FromString
 * parses that string, the static ToString writes it back, and the instance ToString shows only the
 * Key.
 */
using ValvoVex.Contract;
using Newtonsoft.Json;

namespace ValvoVex.Variables.Dto.Other;

public class ConfigurationItem : IEditableKeyValuePair<string, string>
{
    public string Key { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;

    public override string ToString()
    {
        return Key;
    }

    public static List<ConfigurationItem> FromString(string configurationstring)
    {
        // Blank text, malformed JSON and the literal null all give an empty list instead of
        // throwing. Exceptions other than JsonException still propagate.
        if (!string.IsNullOrWhiteSpace(configurationstring))
        {
            try
            {
                return JsonConvert.DeserializeObject<List<ConfigurationItem>>(configurationstring) ?? new List<ConfigurationItem>();
            }
            catch (JsonException)
            {
            }
        }
        return new List<ConfigurationItem>();
    }

    public static string ToString(List<ConfigurationItem> items)
    {
        return JsonConvert.SerializeObject(items);
    }
}
