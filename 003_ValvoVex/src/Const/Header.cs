/*
 * Two shared string constants, both beginning with "X-".
 */
namespace ValvoVex.Const;

public static class Header
{
    public const string C1HEADER = "X-C1";

    public const string C2HEADER = "X-C2";
}
