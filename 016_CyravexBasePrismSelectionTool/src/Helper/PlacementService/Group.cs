/*
 * Tree node that groups placeable devices together with nested subgroups.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;

internal class Group
{
    public readonly List<PlaceableDevice> Devices = [];
    public readonly List<Group> SubGroups = [];
}
