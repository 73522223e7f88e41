#:project ../002_ValvoVexVariables/ValvoVex.Variables.csproj

// A caller of the two libraries: 002 (ValvoVex.Variables) and 003 (ValvoVex), which 002 brings.
using ValvoVex.Logic;
using ValvoVex.Variables.Enums;
using ValvoVex.Variables.Exceptions;
using ValvoVex.Variables.Extensions;
using ValvoVex.Variables.Logic;

// Node-type rules: the child types a domain may hold.
Console.WriteLine($"DC may hold: {string.Join(", ", HierarchyType.DC.GetAllowedTypes(ActionType.Add))}");

// Stages: a stage stepped up, and its name.
var stages = new StageNavigator(new Dictionary<int, string> { [0] = "Dev", [10] = "Test", [20] = "Prod" });
var next = stages.StageUp(0);
Console.WriteLine($"Stage after Dev: {next} ({stages.GetStageName(next)})");

// Templates: "{Name}" filled from an object.
Console.WriteLine("Client {Name} in {Path}".FormatWith(new { Name = "Client 1", Path = @"Root\DC\OU" }));

// Trees: a flat list of nodes with parent ids turned into a tree.
var nodes = new List<Node> { new(1, null), new(2, 1), new(3, 1), new(4, 2) };
var tree = nodes.ToTree((parent, child) => parent.Id == child.ParentId);
Print(tree.Children);

// Exceptions: one message from an exception and its inner ones.
var error = new Exception("Deployment failed", new InvalidOperationException("Package 12 not found"));
Console.WriteLine(error.AllMessages().Replace("\r\n", Environment.NewLine));

static void Print(IEnumerable<TreeExtensions.ITree<Node>> children)
{
    foreach (var node in children)
    {
        Console.WriteLine($"{new string(' ', 2 * (node.Level - 1))}node {node.Data.Id}");
        Print(node.Children);
    }
}

record Node(int Id, int? ParentId);
