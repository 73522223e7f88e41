/*
 * Package states. None is 0 and the default for unset fields.
 */
namespace ValvoVex.Variables.Enums;

public enum PackageState
{
    None,
    Absent,
    Present
}
