namespace ValvoVex.Variables.Enums;

/// <summary>
/// Helper class to build dictionary of Variable Set types and their semantic data.
/// </summary>
public sealed class HierarchyTypeDataBuilder
{
    /// <summary>
    /// Target of every setter; null until For is called, and each For replaces it, so later calls
    /// configure only the newest type.
    /// </summary>
    private HierarchyTypeData? _current;

    private readonly Dictionary<HierarchyType, HierarchyTypeData> _items =
        [];

    // Collect inverse allowances
    private readonly Dictionary<HierarchyType, List<HierarchyType>> _inverseAllowedNodes = [];
    private readonly Dictionary<HierarchyType, List<HierarchyType>> _inverseAllowedGroupMembers = [];
    private readonly Dictionary<HierarchyType, List<HierarchyType>> _inverseAllowedSWAssignments = [];

    /// <summary>
    /// Every enum value gets an empty inverse list here, so the inverse methods can index by any
    /// target without a missing-key check, and Build gives types with no incoming relations empty
    /// arrays.
    /// </summary>
    public HierarchyTypeDataBuilder()
    {
        // Initialize lists for all possible source types
        foreach (HierarchyType type in Enum.GetValues<HierarchyType>())
        {
            _inverseAllowedNodes[type] = [];
            _inverseAllowedGroupMembers[type] = [];
            _inverseAllowedSWAssignments[type] = [];
        }
    }

    /// <summary>
    /// Calling For twice with the same type replaces its data, but inverse entries already recorded
    /// from the first pass stay in the lists.
    /// </summary>
    public HierarchyTypeDataBuilder For(HierarchyType type)
    {
        _current = new HierarchyTypeData { Type = type };
        _items[type] = _current;
        return this;
    }

    private HierarchyTypeData Current => _current ?? throw new InvalidOperationException("Call For(type) first.");

    public HierarchyTypeDataBuilder Priority(int value)
    {
        Current.Priority = value;
        return this;
    }

    public HierarchyTypeDataBuilder Roles(SemanticRole roles)
    {
        Current.SemanticRoles = roles;
        return this;
    }

    /// <summary>
    /// The inverse lists are append-only: calling this twice for one type, or naming a target
    /// twice, adds the type twice. Example: A allows [B, C] gives B and C each a move-target entry
    /// of A.
    /// </summary>
    public HierarchyTypeDataBuilder AllowedNodes(params HierarchyType[] nodes)
    {
        Current.AllowedNodes = nodes;
        // Inverse: For each node I can move to, I belong to its list of "moved to nodes"
        foreach (HierarchyType target in nodes)
            _inverseAllowedNodes[target].Add(Current.Type);
        return this;
    }

    public HierarchyTypeDataBuilder AllowedGroupMembers(params HierarchyType[] members)
    {
        Current.AllowedGroupMembers = members;
        // Inverse: For each member I can contain, that member is exposed by me
        foreach (HierarchyType target in members)
            _inverseAllowedGroupMembers[target].Add(Current.Type);
        return this;
    }

    public HierarchyTypeDataBuilder AllowedSWAssignments(params HierarchyType[] members)
    {
        Current.AllowedSWAssignments = members;
        // Inverse: For each member I can assign to, that member can be assigned-to by me
        foreach (HierarchyType target in members)
            _inverseAllowedSWAssignments[target].Add(Current.Type);
        return this;
    }

    public HierarchyTypeDataBuilder VisibleControls(params ControlName[] controls)
    {
        Current.VisibleControls = controls;
        return this;
    }

    public HierarchyTypeDataBuilder CanBeAclMember(bool value = true)
    {
        Current.CanBeAclMember = value;
        return this;
    }

    public HierarchyTypeDataBuilder CanHaveAcl(bool value = true)
    {
        Current.CanHaveAcl = value;
        return this;
    }

    public HierarchyTypeDataBuilder CanHaveTag(bool value = true)
    {
        Current.CanHaveTag = value;
        return this;
    }

    public HierarchyTypeDataBuilder CanHaveVariable(bool value = true)
    {
        Current.CanHaveVariable = value;
        return this;
    }

    public HierarchyTypeDataBuilder AllowEdit(bool value = true)
    {
        Current.AllowEdit = value;
        return this;
    }

    public HierarchyTypeDataBuilder AllowMove(bool value = true)
    {
        Current.AllowMove = value;
        return this;
    }

    public HierarchyTypeDataBuilder AllowDelete(bool value = true)
    {
        Current.AllowDelete = value;
        return this;
    }

    /// <summary>
    /// Inverse arrays are copied from the lists at this point, so every relation must be declared
    /// before calling Build. The returned dictionary is the builder's own instance, not a copy.
    /// </summary>
    public IReadOnlyDictionary<HierarchyType, HierarchyTypeData> Build()
    {
        // Populate the inverse allowance properties when building the dictionary
        foreach (var kvp in _items)
        {
            HierarchyType type = kvp.Key;
            HierarchyTypeData data = kvp.Value;

            // Types that list this type in AllowedNodes.
            data.NodeMoveTargets = [.. _inverseAllowedNodes[type]];
            data.AllowedGroupMemberships = [.. _inverseAllowedGroupMembers[type]];
            data.AllowedSWMemberships = [.. _inverseAllowedSWAssignments[type]];
        }

        return _items;
    }
}
