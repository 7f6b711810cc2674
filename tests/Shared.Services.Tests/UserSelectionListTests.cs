/*
 * Tests the list helper on a small graph: a root list with three elements whose names and tree ids
 * follow their Sorting value, the last of which holds a child. Removing or trimming elements must
 * renumber the elements that remain and rebuild the tree ids of their whole subtrees.
 */
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Xunit;

namespace Shared.Services.Tests;

public class UserSelectionListTests
{
    /// <summary>
    /// Builds root.list with elements root.list.0, root.list.1 and root.list.2, and
    /// root.list.2.motor under the last element. The elements are returned too, so a test can
    /// follow them after renumbering.
    /// </summary>
    private static (Graph Graph, UserSelectionConfiguratorList List, UserSelectionConfiguratorListElement[] Elements) CreateList()
    {
        var graph = new Graph();
        var list = new UserSelectionConfiguratorList { TreeId = "root.list", Count = 3 };
        UserSelectionConfiguratorHelper.AddRootNode(graph, list);
        var elements = Enumerable.Range(0, 3).Select(i => new UserSelectionConfiguratorListElement(i)).ToArray();
        foreach (var element in elements)
        {
            UserSelectionConfiguratorHelper.AddNode(graph, list, element);
            // Each element's name is its Sorting number, which renumbering later has to rewrite.
            UserSelectionConfiguratorHelper.SetNameAndTreeId(element.Sorting.ToString(), list, element);
        }
        var child = new UserSelectionConfiguratorComposition();
        UserSelectionConfiguratorHelper.AddNode(graph, elements[2], child);
        UserSelectionConfiguratorHelper.SetNameAndTreeId("motor", elements[2], child);
        return (graph, list, elements);
    }

    [Fact]
    public void RemovingAnElementRenumbersTheRestAndTheirSubtrees()
    {
        var (graph, list, elements) = CreateList();

        UserSelectionConfiguratorListHelper.RemoveListElement(graph, list, elements[1]);

        Assert.Equal(2, list.Count);
        // Removing element 1 moves element 2 down: its Sorting becomes 1, and its name and tree id
        // follow, so root.list.2 becomes root.list.1.
        Assert.Equal((1, "1", "root.list.1"), (elements[2].Sorting, elements[2].Name, elements[2].TreeId));
        // The child's tree id is rebuilt from its parent's new id, so root.list.2.motor becomes
        // root.list.1.motor.
        Assert.Equal("root.list.1.motor", UserSelectionConfiguratorHelper.GetChildren(graph, elements[2]).Single().TreeId);
        // Removing an element that is no longer in the list throws rather than being ignored.
        Assert.Throws<UserSelectionConfiguratorException>(() => UserSelectionConfiguratorListHelper.RemoveListElement(graph, list, elements[1]));
    }

    [Fact]
    public void UpdateCountCutsOffTrailingElements()
    {
        var (graph, list, elements) = CreateList();

        // Lowering Count from 3 to 1 keeps only the element with Sorting 0.
        UserSelectionConfiguratorListHelper.UpdateCount(graph, list, 1, null);

        Assert.Equal(1, list.Count);
        Assert.Equal(new[] { elements[0] }, UserSelectionConfiguratorListHelper.GetOrderedChildren(graph, list));
    }
}
