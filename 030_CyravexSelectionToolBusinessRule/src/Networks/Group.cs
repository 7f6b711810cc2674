/*
 * Holds the group name General as a constant, read as Group.General.
 */
namespace Cyravex.SelectionTool.Business.Rules.Networks;

public struct Group
{
    public const string General = "General";
}
