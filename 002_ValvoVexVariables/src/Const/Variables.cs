/*
 * Holds one shared name constant, spelled once for all callers.
 */
namespace ValvoVex.Variables.Const;

public static class Variables
{
    public const string STAGE = "Stage";
}
