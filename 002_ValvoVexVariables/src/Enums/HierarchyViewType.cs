/*
 * Seven view kinds, from members to the active installation order.
 */
namespace ValvoVex.Variables.Enums;

public enum HierarchyViewType
{
    Member,
    MemberOf,
    Packages,
    AssignedSoftware,
    Targets,
    PolicyTargets,
    ActiveInstallationOrder
}
