/*
 * Checks that the project adapter, once initialized on a fake service container, turns the project
 * tree into group infos typed by the plug-in group types it was given. A children dictionary keyed
 * by group id drives the fake tree's ListChildren, and the fake graph returns the project root.
 * GetGroups must then nest four levels: project, folder, multi-axis group and axis. Plain groups
 * come out as GroupType.Group, and extensible groups by their group type. The axis has no
 * dictionary entry, so it ends with no children.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

/// <summary>
/// 191's project adapter, initialized on the plug-in's services as 190 does: it reads the project tree and gives the
/// groups as a tree typed by the plug-in group types (a folder, a multi-axis group, an axis in it).
/// </summary>
public class ProjectAdapterTests
{
    /// <summary>
    /// Plain group fake that answers only Id and GetName; every other member returns null.
    /// </summary>
    private static IReadOnlyGroup Group(string id, string name) =>
        Fake<IReadOnlyGroup>.Of((n, _) => n switch { "get_Id" => id, "GetName" => name, _ => null });

    /// <summary>
    /// Extensible group fake that additionally reports its group type, which decides whether it
    /// becomes MultiAxis or Axis.
    /// </summary>
    private static IReadOnlyExtensibleGroup ExtensibleGroup(string id, string name, ExtensibleGroupType type) =>
        Fake<IReadOnlyExtensibleGroup>.Of((n, _) => n switch { "get_Id" => id, "GetName" => name, "get_Type" => type, _ => null });

    [Fact]
    public void GetGroups_GivesTheProjectTreeAsGroupsOfThePlugInTypes()
    {
        var project = Group("project", "Project 1");
        var folder = Group("folder", "Line 1");
        var multiAxis = ExtensibleGroup("maxis", "Multi-axis 1", MultiAxisGroupType.GetInstance());
        var axis = ExtensibleGroup("axis", "Axis 1", AxisGroupType.GetInstance());
        var children = new Dictionary<string, IProjectTreeItem[]>
        {
            ["project"] = new IProjectTreeItem[] { new ProjectTreeGroup(folder) },
            ["folder"] = new IProjectTreeItem[] { new ProjectTreeExtensibleGroup(multiAxis) },
            ["maxis"] = new IProjectTreeItem[] { new ProjectTreeExtensibleGroup(axis) },
        };
        // ListChildren looks up the id of the group passed in. An id without an entry, such as
        // axis, gets an empty array, and a non-group argument gets null.
        var tree = Fake<IProjectTree>.Of((n, args) => n == "ListChildren" && args[0] is IReadOnlyGroup g
            ? children.GetValueOrDefault(g.Id, new IProjectTreeItem[0]) : null);
        var graph = Fake<IGraph>.Of((n, _) => n == "GetProject" ? project : null);
        // The container answers these five getters; every other member returns null.
        var services = Fake<IBackendServiceContainer>.Of((n, _) => n switch
        {
            "get_Graph" => graph,
            "get_ProjectTree" => tree,
            "get_ApplicationSettings" => Fake<IApplicationSettings>.Of(),
            "get_SessionStorage" => Fake<IPersistentStorage>.Of(),
            "get_ChangeTracker" => Fake<IChangeTracker>.Of(),
            _ => null
        });
        var adapter = new Desktop.Project.Infrastructure.Adapter.Project();
        // The axis and multi-axis types passed here are the same GetInstance results that the
        // extensible group fakes report as their type, and the asserts expect maxis as MultiAxis
        // and axis as Axis. The third argument is null.
        adapter.Initialize(services, AxisGroupType.GetInstance(), null, MultiAxisGroupType.GetInstance(), Fake<IInstanceProvider>.Of());

        // GetGroups yields exactly one root, the project group. Each level below it has exactly
        // one child, as the dictionary defines.
        var root = Assert.Single(adapter.GetGroups());
        Assert.Equal(("project", GroupType.Group), (root.GroupID, root.Type));
        var line = Assert.Single(root.ChildItems);
        Assert.Equal(("Line 1", GroupType.Group), (line.Name, line.Type));
        var group = Assert.Single(line.ChildItems);
        Assert.Equal(("maxis", GroupType.MultiAxis), (group.GroupID, group.Type));
        var axisInfo = Assert.Single(group.ChildItems);
        Assert.Equal(("Axis 1", GroupType.Axis), (axisInfo.Name, axisInfo.Type));
        // The chain ends at the axis because its id has no entry in the dictionary.
        Assert.Empty(axisInfo.ChildItems);
    }
}
