/*
 * Gathers three string key constants so callers share one spelling each.
 */
namespace ValvoVex.Variables.Const;

public static class Cache
{
    public const string STAGEKEY = "VariableStages";
    public const string TAGSKEY = "Tags";
    public const string DYN_GROUP = "DynamicGroups";
}
