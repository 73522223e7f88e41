/*
 * Holds one hierarchy type's settings as mutable properties and derives role checks from its
 * SemanticRoles flags; HierarchyConfig keeps one instance per type.
 */
namespace ValvoVex.Variables.Enums;

/// <summary>
/// Hierarchy node configuration.
/// </summary>
public sealed class HierarchyTypeData
{
    public HierarchyType Type { get; set; }
    public int Priority { get; set; }
    /// <summary>
    /// OR-ed flags; the helpers below each test bits of this value.
    /// </summary>
    public SemanticRole SemanticRoles { get; set; }
    public bool CanBeAclMember { get; set; }
    public bool CanHaveAcl { get; set; }
    public bool CanHaveTag { get; set; }
    public bool CanHaveVariable { get; set; }
    public bool AllowEdit { get; set; }
    public bool AllowMove { get; set; }
    public bool AllowDelete { get; set; }

    /// <summary>
    /// Arrays start empty, so an entry that never sets one reports Length 0 to the HierarchyConfig
    /// queries.
    /// </summary>
    public ControlName[] VisibleControls { get; set; } = [];
    public HierarchyType[] AllowedNodes { get; set; } = [];
    public HierarchyType[] AllowedGroupMembers { get; set; } = [];
    public HierarchyType[] AllowedSWAssignments { get; set; } = [];
    public HierarchyType[] NodeMoveTargets { get; set; } = [];
    public HierarchyType[] AllowedGroupMemberships { get; set; } = [];
    public HierarchyType[] AllowedSWMemberships { get; set; } = [];

    // ---------------------------
    // Semantic helpers
    // ---------------------------
    public bool IsContentNode => SemanticRoles.HasFlag(SemanticRole.ContentNode);
    public bool IsTreeNode => SemanticRoles.HasFlag(SemanticRole.TreeNode);
    /// <summary>
    /// Also true for the Special role, so the Any placeholder counts as a possible root.
    /// </summary>
    public bool CanBeRoot => SemanticRoles.HasFlag(SemanticRole.RootNode) || SemanticRoles.HasFlag(SemanticRole.Special);
    public bool IsGroup => SemanticRoles.HasFlag(SemanticRole.Group);
    public bool IsUser => SemanticRoles.HasFlag(SemanticRole.User);
    public bool IsComputer => SemanticRoles.HasFlag(SemanticRole.Computer);
    public bool IsPackage => SemanticRoles.HasFlag(SemanticRole.Package);
    public bool RequiresLicensePackage => SemanticRoles.HasFlag(SemanticRole.LicPackageRequired);
    /// <summary>
    /// HasFlag needs every bit of role, so a combined role is true only when all its flags are set.
    /// </summary>
    public bool HasSemanticRole(SemanticRole role) => SemanticRoles.HasFlag(role);
}
