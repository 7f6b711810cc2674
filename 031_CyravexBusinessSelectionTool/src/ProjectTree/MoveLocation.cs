/*
 * Where a moved tree object lands relative to its target: before, after or inside.
 */
namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public enum MoveLocation
    {
        Before,
        After,
        Inside
    }
}
