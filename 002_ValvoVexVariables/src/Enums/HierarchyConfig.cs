/*
 * Holds a static table that maps each HierarchyType to a HierarchyTypeData with its allowed child
 * types, group members, software assignments, visible controls, permission flags, semantic roles
 * and priority. The table is built once, when the class is first used. Get, GetAllowedTypes and
 * CanHaveChildren look up a single type in it. The GetTypes queries scan every entry and return
 * the types whose settings match. ToVariableType does not use the table; it maps a hierarchy type
 * to a VariableType with a fixed switch.
 */
namespace ValvoVex.Variables.Enums;

/// <summary>
/// The queries filter Data.Values, so their results follow the dictionary's enumeration order, and
/// each call builds a new array. With the entries below, GetTypesCanHaveVariables yields Customer,
/// DC, OU, DynamicGroup, Group and Computer. GetTypesCanHaveAcl yields Customer, DC and OU, and
/// GetTypesCanHaveGroupMembers yields Policy and Group. GetTypesByRole uses HasFlag, so a combined
/// role such as TreeNode | RootNode matches only the types carrying both flags (Root, GlobalSWRepo,
/// unknown and TagContainer), and a role whose value is zero matches every type.
/// </summary>
public static class HierarchyConfig
{
    /// <summary>
    /// Built during static initialization: each For(...) call starts the settings for the type it
    /// names, and Build turns the chain into the read-only lookup. Roles are OR-ed flags, so one
    /// type can be, for example, Group, TreeNode, ContentNode and LicPackageRequired at once, as
    /// Policy is. The undefined and Any entries are placeholders: Any has the Special role and can
    /// be an ACL member. Tag, User, Computer, Package, SWSet and Policy set no AllowedNodes here.
    /// Priority runs from 0 (undefined, Root, unknown) up to 1000 for Any.
    /// </summary>
    public static readonly IReadOnlyDictionary<HierarchyType, HierarchyTypeData> Data = 
    new HierarchyTypeDataBuilder()
        // --------------------------------------------------
        // Special placeholders
        // --------------------------------------------------
        .For(HierarchyType.undefined)
        .Roles(SemanticRole.None)
        .Priority(0)

        .For(HierarchyType.Any)
        .CanBeAclMember(true)
        .Roles(SemanticRole.Special)
        .Priority(1000)

        // --------------------------------------------------
        // Hierarchy
        // --------------------------------------------------

        // Root
        .For(HierarchyType.Root)
        .VisibleControls(
            ControlName.VariableTab,
            ControlName.ContentComponent)
        .AllowedNodes(
            HierarchyType.Customer,
            HierarchyType.GlobalSWRepo)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.RootNode)
        .Priority(0)

        // GlobalSWRepo
        .For(HierarchyType.GlobalSWRepo)
        .AllowedNodes(
            HierarchyType.SWContainer,
            HierarchyType.SWSet,
            HierarchyType.Package)
        .VisibleControls(
            ControlName.ContentComponent)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.LicPackageRequired |
            SemanticRole.RootNode)
        .Priority(13)

        // SWRepo
        .For(HierarchyType.SWRepo)
        .AllowedNodes(
            HierarchyType.SWContainer,
            HierarchyType.SWSet,
            HierarchyType.Package)
        .VisibleControls(
            ControlName.ContentComponent)
        .AllowDelete(true)
        .AllowEdit(true)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.LicPackageRequired)
        .Priority(14)

        // unknown
        .For(HierarchyType.unknown)
        .VisibleControls(
            ControlName.ContentComponent,
            ControlName.ContentComponent)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.RootNode)
        .Priority(0)

        // Customer
        .For(HierarchyType.Customer)
        .VisibleControls(
            ControlName.VariableTab,
            ControlName.SecretTab,
            ControlName.ContentComponent)
        .AllowEdit(true)
        .AllowDelete(true)
        .CanHaveAcl(true)
        .CanHaveVariable(true)
        .AllowedNodes(
            HierarchyType.DC,
            HierarchyType.OU,
            HierarchyType.SWRepo,
            HierarchyType.PolicyContainer)
        .Roles(SemanticRole.TreeNode)
        .Priority(15)

        // DC
        .For(HierarchyType.DC)
        .VisibleControls(
            ControlName.VariableTab,
            ControlName.SecretTab,
            ControlName.ContentComponent)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .CanHaveAcl(true)
        .CanHaveVariable(true)
        .CanHaveTag(true)
        .AllowedNodes(
            HierarchyType.DC,
            HierarchyType.OU,
            HierarchyType.Group,
            HierarchyType.DynamicGroup,
            HierarchyType.Computer,
            HierarchyType.User)
        .Roles(SemanticRole.TreeNode)
        .Priority(15)

        // OU
        .For(HierarchyType.OU)
        .VisibleControls(
            ControlName.VariableTab,
            ControlName.SecretTab,
            ControlName.ContentComponent)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .CanHaveAcl(true)
        .CanHaveTag(true)
        .CanHaveVariable(true)
        .AllowedNodes(
            HierarchyType.OU,
            HierarchyType.Group,
            HierarchyType.DynamicGroup,
            HierarchyType.PolicyContainer,
            HierarchyType.Computer,
            HierarchyType.User)
        .Roles(SemanticRole.TreeNode)
        .Priority(15)

        // PolicyContainer
        .For(HierarchyType.PolicyContainer)
        .VisibleControls(
            ControlName.ContentComponent)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .CanHaveTag(true)
        .AllowedNodes(
            HierarchyType.Policy)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.LicPackageRequired)
        .Priority(10)

        // Policy
        .For(HierarchyType.Policy)
        .VisibleControls(
            ControlName.DetailsComponent,
            ControlName.JobComponent,
            ControlName.DeploymentComponent,
            ControlName.ContentComponent)
        .AllowedGroupMembers(
            HierarchyType.Computer,
            HierarchyType.Group,
            HierarchyType.DynamicGroup)
        .AllowedSWAssignments(
            HierarchyType.SWSet,
            HierarchyType.Package)
        .AllowEdit(true)
        .AllowDelete(true)
        .CanHaveTag(true)
        .Roles(
            SemanticRole.Group |
            SemanticRole.TreeNode |
            SemanticRole.ContentNode |
            SemanticRole.LicPackageRequired)
        .Priority(20)

        // DynamicGroup
        .For(HierarchyType.DynamicGroup)
        .VisibleControls(
            ControlName.MemberComponent,
            ControlName.MemberOfComponent,
            ControlName.ContentComponent,
            ControlName.VariableTab)
        .CanHaveVariable(true)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .CanHaveTag(true)
        .Roles(
            SemanticRole.Group |
            SemanticRole.TreeNode |
            SemanticRole.LicPackageRequired)
        .Priority(28)

        // Group
        .For(HierarchyType.Group)
        .VisibleControls(
            ControlName.VariableTab,
            ControlName.SecretTab,
            ControlName.MemberComponent,
            ControlName.MemberOfComponent,
            ControlName.ContentComponent)
        .AllowedGroupMembers(
            HierarchyType.Computer,
            HierarchyType.User,
            HierarchyType.Group)
        .CanBeAclMember(true)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .CanHaveVariable(true)
        .CanHaveTag(true)
        .Roles(
            SemanticRole.Group |
            SemanticRole.TreeNode)
        .Priority(30)

        // SWContainer
        .For(HierarchyType.SWContainer)
        .VisibleControls(
            ControlName.ContentComponent)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .AllowedNodes(
            HierarchyType.SWContainer,
            HierarchyType.SWSet,
            HierarchyType.Package)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.LicPackageRequired)
        .Priority(15)

        // TagContainer
        .For(HierarchyType.TagContainer)
        .VisibleControls(
            ControlName.ContentComponent)
        .AllowedNodes(
            HierarchyType.TagFolder,
            HierarchyType.Tag)
        .Roles(
            SemanticRole.TreeNode |
            SemanticRole.RootNode)
        .Priority(15)

        // TagFolder
        .For(HierarchyType.TagFolder)
        .VisibleControls(
            ControlName.ContentComponent)
        .AllowDelete(true)
        .AllowedNodes(
            HierarchyType.TagFolder, 
            HierarchyType.Tag)
        .Roles(SemanticRole.TreeNode)
        .Priority(15)

        // Tag
        .For(HierarchyType.Tag)
        .VisibleControls(ControlName.ContentComponent)
        .AllowMove(true)
        .AllowEdit(true)
        .AllowDelete(true)
        .Roles(SemanticRole.ContentNode)
        .Priority(15)

        // SWSet
        .For(HierarchyType.SWSet)
        .VisibleControls(
            ControlName.SWTargetComponent,
            ControlName.SWAssignmentComponent,
            ControlName.ContentComponent)
        .AllowedSWAssignments(HierarchyType.Package)
        .AllowEdit(true)
        .AllowDelete(true)
        .AllowMove(true)
        .CanHaveTag(true)
        .Roles(
            SemanticRole.ContentNode |
            SemanticRole.LicPackageRequired)
        .Priority(20)

        // User
        .For(HierarchyType.User)
        .VisibleControls(
            ControlName.DetailsComponent,
            ControlName.VariableTab,
            ControlName.MemberOfComponent,
            ControlName.ContentComponent)
        .AllowDelete(true)
        .AllowMove(true)
        .CanBeAclMember(true)
        .CanHaveTag(true)
        .Roles(
            SemanticRole.User |
            SemanticRole.ContentNode)
        .Priority(60)

        // Computer
        .For(HierarchyType.Computer)
        .VisibleControls(
            ControlName.DetailsComponent,
            ControlName.VariableTab,
            ControlName.SecretTab,
            ControlName.SWInstallationOrderComponent,
            ControlName.ContentComponent,
            ControlName.JobComponent)
        .AllowDelete(true)
        .CanHaveTag(true)
        .AllowMove(true)
        .CanHaveVariable(true)
        .Roles(SemanticRole.ContentNode | SemanticRole.Computer)
        .Priority(50)

        // Package
        .For(HierarchyType.Package)
        .VisibleControls(
            ControlName.DetailsComponent,
            ControlName.VariableTab,
            ControlName.ContentComponent,
            ControlName.RevisionComponent,
            ControlName.SWTargetComponent,
            ControlName.JobComponent)
        .AllowDelete(true)
        .AllowEdit(true)
        .AllowMove(true)
        .CanHaveTag(true)
        .Roles(SemanticRole.ContentNode | SemanticRole.Package | SemanticRole.LicPackageRequired)
        .Priority(40)
        .Build();

    /// <summary>
    /// Every table lookup in this class goes through the Data indexer, which throws for a
    /// HierarchyType that has no entry above. An enum member added without its own For(...) entry
    /// therefore makes Get, GetTypesCanBeAddedAsNode, GetAllowedTypes and CanHaveChildren throw for
    /// that type.
    /// </summary>
    public static HierarchyTypeData Get(this HierarchyType type) => Data[type];

    /// <summary>
    /// Types allowed as child nodes of the given type
    /// <para>Alias of (type).Get().AllowedNodes</para>
    /// </summary>
    public static HierarchyType[] GetTypesCanBeAddedAsNode(this HierarchyType type) => Data[type].AllowedNodes;
    
    /// <summary>
    /// Types which can have own Variable Array
    /// <para>Alias of Data where (hierarchyConfig.CanHaveVariable) select (hierarchyConfig.Type)</para>
    /// </summary>
    public static HierarchyType[] GetTypesCanHaveVariables() =>
        Data.Values.Where(x => x.CanHaveVariable).Select(x => x.Type).ToArray();
    
    /// <summary>
    /// Types which can be members of an ACL
    /// <para>Alias of Data where (hierarchyConfig.CanBeAclMember) select (hierarchyConfig.Type)</para>
    /// </summary>
    public static HierarchyType[] GetTypesCanBeAclMember()
    { 
        // With the entries above, the result is Any, Group and User. The Any placeholder is
        // included here, unlike in GetTypesAny.
        return Data.Values
            .Where(x => x.CanBeAclMember)
            .Select(x => x.Type)
            .ToArray();
    }

    /// <summary>
    /// Types which can have ACL (access list of Users and Groups)
    /// <para>Alias of Data where (hierarchyConfig.CanHaveAcl) select (hierarchyConfig.Type)</para>
    /// </summary>
    public static HierarchyType[] GetTypesCanHaveAcl() =>
        Data.Values.Where(x => x.CanHaveAcl).Select(x => x.Type).ToArray();

    /// <summary>
    /// Types of the nodes which can belong to a group as members
    /// <para>Alias of Data where (hierarchyConfig.AllowedGroupMembers !== []) select (hierarchyConfig.Type)</para>
    /// </summary>
    public static HierarchyType[] GetTypesCanHaveGroupMembers() =>
        Data.Values.Where(x => x.AllowedGroupMembers.Length != 0).Select(x => x.Type).ToArray();
    
    /// <summary>
    /// Types of the nodes with same role
    /// </summary>
    public static HierarchyType[] GetTypesByRole(SemanticRole role) =>
        Data.Values.Where(x => x.SemanticRoles.HasFlag(role)).Select(x => x.Type).ToArray();
    
    /// <summary>
    /// Every configured type except the undefined and Any placeholders.
    /// </summary>
    public static HierarchyType[] GetTypesAny() => Data.Values.Select(x => x.Type)
        .Except([HierarchyType.undefined, HierarchyType.Any]).ToArray();
    
    /// <summary>
    /// Applies the same test as CanHaveChildren to every entry: only a non-empty AllowedNodes
    /// counts. Policy is excluded even though it has AllowedGroupMembers and AllowedSWAssignments.
    /// Root, Customer, DC, OU, PolicyContainer, the repository and container types, and TagFolder
    /// are included.
    /// </summary>
    public static HierarchyType[] GetTypesCanHaveChildren() =>
        Data.Values.Where(x => x.AllowedNodes.Length > 0).Select(x => x.Type).ToArray();
    
    /// <summary>
    /// For Move the NodeMoveTargets list is used: the types whose AllowedNodes hold this type;
    /// Delete and Edit never have targets.
    /// </summary>
    public static HierarchyType[] GetAllowedTypes(this HierarchyType hierarchyType, ActionType actionType) =>
        actionType switch
        {
            ActionType.Add => hierarchyType.Get().AllowedNodes.ToArray(),
            ActionType.Move => hierarchyType.Get().NodeMoveTargets.ToArray(),
            ActionType.Delete => [],
            ActionType.Edit => [],
            _ => throw new ArgumentOutOfRangeException(nameof(actionType), actionType, null)
        };

    /// <summary>
    /// Only User, Computer and Package get their own VariableType. Every other hierarchy type, the
    /// placeholders included, falls through to Structure.
    /// </summary>
    public static VariableType ToVariableType(this HierarchyType type)
    {
        return type switch
        {
            HierarchyType.User => VariableType.User,
            HierarchyType.Computer => VariableType.Computer,
            HierarchyType.Package => VariableType.Package,
            _ => VariableType.Structure
        };
    }

    /// <summary>
    /// Reads AllowedNodes through GetTypesCanBeAddedAsNode. For example, Root gives true and Tag
    /// gives false; a type with no entry throws from the Data lookup.
    /// </summary>
    public static bool CanHaveChildren(this HierarchyType type) => type.GetTypesCanBeAddedAsNode().Length != 0;
}
