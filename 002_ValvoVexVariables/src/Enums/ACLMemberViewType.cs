namespace ValvoVex.Variables.Enums;

/// <summary>
/// Type of View of Member lists.
/// </summary>
public enum ACLMemberViewType
{
    /// <summary>
    /// Assigned Member Acl.
    /// </summary>
    MemberAssignment,
    /// <summary>
    /// Assigned hierarchy.
    /// </summary>
    HierarchyAssignment
}
