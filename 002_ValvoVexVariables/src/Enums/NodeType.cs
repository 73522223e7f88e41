/*
 * All, tree node or content node. All is the zero default.
 */
namespace ValvoVex.Variables.Enums;

public enum NodeType
{
    All,
    Treenode,
    ContentNode
}
