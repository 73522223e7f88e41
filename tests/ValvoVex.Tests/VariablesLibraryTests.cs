/*
 * Feeds fixed inputs to the library's helpers and asserts their exact output. The facts cover
 * node-type rules and flag-derived type lists, stage stepping, version strings and package views,
 * tree building and flattening, nested exception messages, JSON configuration items, identity
 * equality, enum attributes and DSM XML reading. The facts share no state and need no call order.
 * The nested records, classes and enum only give the generic helpers the shapes they require.
 * Several facts pin down edge cases such as unknown enum values, empty maps, whitespace and
 * malformed input.
 */
using System.Xml.Serialization;
using ValvoVex.Contract;
using ValvoVex.Variables.Contract;
using ValvoVex.Variables.Dto.DSM;
using ValvoVex.Variables.Dto.Jobs;
using ValvoVex.Variables.Dto.Other;
using ValvoVex.Variables.Dto.Package;
using ValvoVex.Variables.Dto.Tags;
using ValvoVex.Variables.Dto.Variables;
using ValvoVex.Variables.Enums;
using ValvoVex.Variables.Exceptions;
using ValvoVex.Variables.Extensions;
using ValvoVex.Variables.Logic;
using Xunit;

namespace ValvoVex.Tests;

/// <summary>
/// The library jobs of 002 (L1 to L11).
/// </summary>
public class VariablesLibraryTests
{
    [Fact]
    public void NodeTypeRulesGiveChildrenMoveTargetsAndMemberships()
    {
        // Assert.Equal compares sequences element by element, so the order of this expected list
        // is part of what is checked, and DC may add another DC.
        Assert.Equal([HierarchyType.DC, HierarchyType.OU, HierarchyType.Group, HierarchyType.DynamicGroup, HierarchyType.Computer, HierarchyType.User],
            HierarchyType.DC.GetAllowedTypes(ActionType.Add));
        // The inverse lists that Build fills: who may hold me, contain me, assign me.
        Assert.Equal([HierarchyType.DC, HierarchyType.OU], HierarchyType.Computer.GetAllowedTypes(ActionType.Move));
        // Computer may join Policy and Group; these lists come from the type data returned by
        // Get(), not from GetAllowedTypes.
        Assert.Equal([HierarchyType.Policy, HierarchyType.Group], HierarchyType.Computer.Get().AllowedGroupMemberships);
        Assert.Equal([HierarchyType.Policy, HierarchyType.SWSet], HierarchyType.Package.Get().AllowedSWMemberships);
        // Forbidden actions give an empty list rather than an exception.
        Assert.Empty(HierarchyType.Root.GetAllowedTypes(ActionType.Move));
        Assert.Empty(HierarchyType.DC.GetAllowedTypes(ActionType.Delete));
        // An action outside the enum throws ArgumentOutOfRangeException, while an unknown node
        // type fails in Get with KeyNotFoundException.
        Assert.Throws<ArgumentOutOfRangeException>(() => HierarchyType.DC.GetAllowedTypes((ActionType)42));
        Assert.Throws<KeyNotFoundException>(() => ((HierarchyType)999).Get());
        Assert.False(HierarchyType.Computer.CanHaveChildren());
    }

    [Fact]
    public void NodeTypeListsFollowTheFlags()
    {
        // Both sides are sorted because only the set of types is asserted, not the order the
        // helper returns.
        Assert.Equal(new[] { HierarchyType.Any, HierarchyType.Group, HierarchyType.User }.Order(), HierarchyConfig.GetTypesCanBeAclMember().Order());
        Assert.Equal(new[] { HierarchyType.Customer, HierarchyType.DC, HierarchyType.OU }.Order(), HierarchyConfig.GetTypesCanHaveAcl().Order());
        Assert.Contains(HierarchyType.Computer, HierarchyConfig.GetTypesCanHaveVariables());
        Assert.DoesNotContain(HierarchyType.User, HierarchyConfig.GetTypesCanHaveVariables());
        Assert.Equal(new[] { HierarchyType.Policy, HierarchyType.Group }.Order(), HierarchyConfig.GetTypesCanHaveGroupMembers().Order());
        Assert.Equal([HierarchyType.Package], HierarchyConfig.GetTypesByRole(SemanticRole.Package));
        // GetTypesAny leaves out the Any and undefined markers themselves.
        Assert.DoesNotContain(HierarchyType.Any, HierarchyConfig.GetTypesAny());
        Assert.DoesNotContain(HierarchyType.undefined, HierarchyConfig.GetTypesAny());
        Assert.True(HierarchyType.Any.Get().CanBeRoot);
        Assert.Equal(60, HierarchyType.User.Get().Priority);
        Assert.Equal(VariableType.Structure, HierarchyType.OU.ToVariableType());
        Assert.Equal(VariableType.Package, HierarchyType.Package.ToVariableType());
        // A freshly created builder rejects Priority, so the builder needs some earlier call
        // before a priority can be set.
        Assert.Throws<InvalidOperationException>(() => new HierarchyTypeDataBuilder().Priority(1));
    }

    [Fact]
    public void StageNavigatorStepsBetweenStages()
    {
        // Stage -1 is in the map but GetStages leaves it out (see the last assert), so stepping
        // runs over 0, 10 and 20.
        var stages = new StageNavigator(new Dictionary<int, string> { [-1] = "Retired", [0] = "Dev", [10] = "Test", [20] = "Prod" });

        // StageUp moves to the next higher key; from the top (20) or beyond it (25) it gives the
        // highest key, 20.
        Assert.Equal(10, stages.StageUp(0));
        Assert.Equal(20, stages.StageUp(20));
        Assert.Equal(20, stages.StageUp(25));
        Assert.Equal(10, stages.StageDown(20));
        // StageDown stops at 0, and a negative input such as -5 comes back unchanged.
        Assert.Equal(0, stages.StageDown(0));
        Assert.Equal(-5, stages.StageDown(-5));
        // StageMax jumps from 0 straight to 20, Release steps one up from 0 to 10, and Retire
        // leaves 10 as it is.
        Assert.Equal(20, stages.ChangeStage(0, ConfirmType.StageMax));
        Assert.Equal(10, stages.ChangeStage(0, ConfirmType.Release));
        Assert.Equal(0, stages.ChangeStage(10, ConfirmType.StageDown));
        Assert.Equal(10, stages.ChangeStage(10, ConfirmType.Retire));
        // A null stage and a key missing from the map each get a fixed name instead of an
        // exception.
        Assert.Equal("Not Released", stages.GetStageName(null));
        Assert.Equal("Test", stages.GetStageName(10));
        Assert.Equal("Unknown Stage", stages.GetStageName(7));
        Assert.Equal([0, 10, 20], stages.GetStages().Keys.Order());
    }

    [Fact]
    public void StageNavigatorLiftsNegativeStagesToZero()
    {
        // With only -1 and 2, StageDown(2) finds no lower stage of zero or more and gives 0.
        Assert.Equal(0, new StageNavigator(new Dictionary<int, string> { [-1] = "Retired", [2] = "Prod" }).StageDown(2));
        var empty = new StageNavigator(new Dictionary<int, string>());
        // With no stages at all, StageMax and StageUp both fall back to MinStage.
        Assert.Equal(StageNavigator.MinStage, empty.StageMax());
        Assert.Equal(StageNavigator.MinStage, empty.StageUp(5));
    }

    /// <summary>
    /// Minimal IPackage for PackageView: Variables holds the values by key and Revisions the
    /// release list.
    /// </summary>
    sealed record TestPackage(SortedDictionary<string, object> Variables, IEnumerable<PackageReleaseResponse> Revisions) : IPackage
    {
        public HierarchyType Type => HierarchyType.Package;
        public string? Name => "Pkg";
        public int? Id => 7;
    }

    [Fact]
    public void VersionsAndLatestRevisions()
    {
        // Null and -1 parts are skipped, so 1, null, 3, -1 gives "1.3" and a version with no
        // usable part gives "".
        Assert.Equal("1.3", VersionConverter.GetVersion(1, null, 3, -1));
        Assert.Equal("", VersionConverter.GetVersion(null, -1));
        Assert.Equal("2.5", new PackageReleaseResponse { SWMajorVersion = 2, SWBuildVersion = 5 }.GetVersion());
        // Zero is a real part and is kept: 1, 0, 4 gives "1.0.4".
        Assert.Equal("1.0.4", new HierarchyJobResponse { PackageVersionMajor = 1, PackageVersionMinor = 0, PackageVersionBuild = 4 }.PackageVersion);

        var view = new PackageView(new TestPackage(new() { ["Version"] = "3.1", ["PackageReleasePath"] = @"\\r\p" },
            [new() { Revision = 2 }, new() { Revision = 5 }, new() { Revision = 3 }]));
        // Revision is the largest of 2, 5 and 3, not the last in the list.
        Assert.Equal(5, view.Revision);
        Assert.Equal("3.1", view.Version);
        Assert.Equal(@"\\r\p", view.PackageReleasePath);
        // A key missing from Variables reads as "".
        Assert.Equal("", view.PackageDeveloperPath);

        // A whitespace Version falls back to "0.0.0", and no revisions gives revision 0.
        var bare = new PackageView(new TestPackage(new() { ["Version"] = " " }, []));
        Assert.Equal(0, bare.Revision);
        Assert.Equal("0.0.0", bare.Version);
    }

    sealed record Item(int Id, int? ParentId);

    [Fact]
    public void ToTreeBuildsParentsAndFlattenListsChildrenFirst()
    {
        // Item 1 is the only root; 2 and 3 sit under 1, and 4 under 2.
        var items = new List<Item> { new(1, null), new(2, 1), new(3, 1), new(4, 2) };
        // The predicate decides parentage pair by pair; the result is an outer node whose Children
        // are the top items.
        var tree = items.ToTree((parent, child) => parent.Id == child.ParentId);

        var top = Assert.Single(tree.Children);
        Assert.Equal(1, top.Data.Id);
        Assert.Equal([2, 3], top.Children.Select(c => c.Data.Id));
        var leaf = top.Children.First().Children.Single();
        // Item 4 is three steps below the outer node, so levels count from that node as 0.
        Assert.Equal(3, leaf.Level);
        Assert.True(leaf.IsLeaf);
        // GetParents walks upward nearest first, 2 then 1, without the outer node.
        Assert.Equal([2, 1], leaf.GetParents().Select(p => p.Id));
        // Flatten yields children before their parent: 4 before 2, then 3, then 1.
        Assert.Equal([4, 2, 3, 1], tree.Children.Flatten(n => n.Children).Select(n => n.Data.Id));
        Assert.Throws<ArgumentNullException>(() => ((IEnumerable<Item>)null!).Flatten(_ => []));
    }

    /// <summary>
    /// Parent is always null here; GenerateTree only needs the Children setter to nest nodes.
    /// </summary>
    sealed class Node : IEntityTree<Node>
    {
        public int? Id { get; init; }
        public int? ParentId { get; init; }
        public Node? Parent => null;
        public IEnumerable<Node>? Children { get; set; }
        public bool HasChildren() => Children?.Any() == true;
    }

    [Fact]
    public void GenerateTreeNestsByParentId()
    {
        // Nodes 1 and 4 have no ParentId and become roots; 3 sits two levels under 1.
        Node[] nodes = [new() { Id = 1 }, new() { Id = 2, ParentId = 1 }, new() { Id = 3, ParentId = 2 }, new() { Id = 4 }];
        var roots = nodes.GenerateTree(n => n.Id, n => n.ParentId).ToList();

        // Roots come back in input order.
        Assert.Equal([1, 4], roots.Select(r => r.Id));
        Assert.Equal(3, roots[0].Children!.Single().Children!.Single().Id);
        Assert.False(roots[1].HasChildren());
    }

    [Fact]
    public void AllMessagesIndentsEachInnerMessage()
    {
        var ex = new Exception("outer", new InvalidOperationException("inner", new Exception("deepest")));
        // Each inner message starts a new "\r\n" line with one more leading space per depth.
        Assert.Equal("outer\r\n inner\r\n  deepest", ex.AllMessages());
        // An exception without an inner one gives just its own message.
        Assert.Equal("alone", new EntityNotFoundException("alone").AllMessages());
    }

    [Fact]
    public void UserInfoNamesTheCurrentUser()
    {
        // The name matches Environment.UserName, the domain comes back as the fixed "LinuxDomain",
        // and the id parses as a GUID.
        var (name, domain, id) = UserInfoProvider.GetUserInfo();
        Assert.Equal(Environment.UserName, name);
        Assert.Equal("LinuxDomain", domain);
        Assert.True(Guid.TryParse(id, out _));
    }

    [Fact]
    public void ConfigurationItemsRoundTripAndBadJsonGivesEmpty()
    {
        // ToString writes the items as JSON and FromString reads them back in the same order.
        var json = ConfigurationItem.ToString([new() { Key = "a", Value = "1" }, new() { Key = "b", Value = "2" }]);
        var items = ConfigurationItem.FromString(json);
        Assert.Equal(["a", "b"], items.Select(i => i.Key));
        Assert.Equal("2", items[1].Value);
        // Whitespace, truncated JSON and the literal null all give an empty list instead of an
        // exception or null.
        Assert.Empty(ConfigurationItem.FromString(" "));
        Assert.Empty(ConfigurationItem.FromString("[{\"Key\":"));
        Assert.Empty(ConfigurationItem.FromString("null"));
    }

    [Fact]
    public void ClientIdentityIgnoresNameAddressAndId()
    {
        // Only hash, name and id vary, so the asserts below show that equality rests on the other
        // fields and the hash.
        ClientInformation Client(string hash, string name, int id) =>
            new() { ClientUUID = "u1", ClientUUID2 = "u2", ClientHash = hash, ClientPublicKey = "k", Client = name, Id = id };

        // A different name and id still compare equal and give the same hash code, so == and
        // GetHashCode agree.
        Assert.True(Client("h", "pc1", 1) == Client("h", "pc2", 2));
        Assert.Equal(Client("h", "pc1", 1).GetHashCode(), Client("h", "pc2", 2).GetHashCode());
        Assert.True(Client("h", "pc1", 1) != Client("other", "pc1", 1));
        // Equals(null) is false, while two null references compare equal through ==.
        Assert.False(Client("h", "pc1", 1).Equals(null));
        Assert.True((ClientInformation?)null == null);
    }

    [Fact]
    public void TagsAreTheSameByIdAlone()
    {
        // Two ITag types are mixed; the second item shares Id 1 with the first but differs in
        // every other field.
        ITag[] tags = [new TagDto(1, 5, "red", "#f00"), new TagEditModel { Id = 1, Name = "other" }, new TagDto(2, 5, "red", "#f00")];
        // Distinct keeps the first item of each Id, giving 1 then 2.
        Assert.Equal([1, 2], tags.Distinct(new TagIdComparer()).Select(t => t.Id));
    }

    /// <summary>
    /// One attributed member and one plain member, for reading attributes off enum values.
    /// </summary>
    enum Shown
    {
        [ControlVisible(ControlName.VariableTab, ControlName.JobComponent)] Both,
        Plain
    }

    [Fact]
    public void VariableTypeFlagsAndEnumAttributes()
    {
        // HasFlag is true only when every bit of its argument is set: adding Package, which is
        // unset, makes it false.
        var view = new VariableView { VariableType = VariableType.Computer | VariableType.User };
        Assert.True(view.HasFlag(VariableType.Computer | VariableType.User));
        Assert.False(view.HasFlag(VariableType.Computer | VariableType.Package));
        // Structure passes although it is not assigned, so its bits lie within Computer | User.
        Assert.True(view.HasFlag(VariableType.Structure));

        Assert.Equal([ControlName.VariableTab, ControlName.JobComponent], Shown.Both.GetAttribute<ControlVisibleAttribute>()!.Tabs);
        Assert.Null(Shown.Plain.GetAttribute<ControlVisibleAttribute>());
        // 7 is not a defined member, and GetAttribute returns null rather than throwing.
        Assert.Null(((Shown)7).GetAttribute<ControlVisibleAttribute>());
    }

    [Fact]
    public void DsmExportReadsObjectsAndProperties()
    {
        // Smallest export shape: one Computer object with one property group holding one property.
        const string xml = """
            <DsmExport Version="7.3">
              <ArrayOfMdsObject>
                <MdsObject>
                  <PropGroupList>
                    <MdsPropGroup>
                      <PropertyList><MdsProperty><Value>Win11</Value><Tag>OS</Tag></MdsProperty></PropertyList>
                      <Tag>Basic</Tag>
                    </MdsPropGroup>
                  </PropGroupList>
                  <ID>42</ID><ParentContID>7</ParentContID><SchemaTag>Computer</SchemaTag><Name>PC1</Name>
                </MdsObject>
              </ArrayOfMdsObject>
            </DsmExport>
            """;
        var export = (DsmExport)new XmlSerializer(typeof(DsmExport)).Deserialize(new StringReader(xml))!;

        Assert.Equal("7.3", export.Version);
        var node = Assert.Single(export.ArrayOfMdsObject);
        // ID and ParentContID are unsigned, hence 42u and 7u, and an object's ToString gives its
        // Name.
        Assert.Equal((42u, 7u, "Computer", "PC1"), (node.ID, node.ParentContID, node.SchemaTag, node.ToString()));
        var group = Assert.Single(node.PropGroupList);
        // A group prints as "Category: " plus its Tag, and a property as Tag, colon, Value.
        Assert.Equal("Category: Basic", group.ToString());
        Assert.Equal("OS: Win11", Assert.Single(group.PropertyList).ToString());
        // An object with no Name prints as "".
        Assert.Equal("", new DsmExportMdsObject().ToString());
    }
}
