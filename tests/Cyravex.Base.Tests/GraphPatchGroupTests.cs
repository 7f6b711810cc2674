/*
 * Checks GraphPatchGroup against a real SolutionGraph with one device under a project and a
 * solution. AddFromPatchValue takes the graph, AddFromRecordedObjects turns recorded arrays into
 * patches, and CallPatchInverseActions applies their inverses, in that order.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>Undo steps built from recorded changes of a solution graph, as UndoRedoService.AddUndoStep builds them.</summary>
public class GraphPatchGroupTests
{
    private static (SolutionGraph Graph, Device Device) NewGraph()
    {
        var graph = new SolutionGraph();
        // Solution, project and device are created in that order, each under the one before it.
        return (graph, graph.CreateDevice(graph.CreateProject(graph.CreateSolution("Plant"), "Line 4"), "Braumat", "Braumat"));
    }

    [Fact]
    public void AnObjectChangeThatIsNoPropertyChangeIsSkippedByTheFollowingChanges()
    {
        var (graph, device) = NewGraph();
        var group = new GraphPatchGroup();
        group.AddFromPatchValue(graph);

        // Each record is an object array holding the changed object, followed by its event args
        // and/or a collection action.
        group.AddFromRecordedObjects(new[]
        {
            new object[] { device, new ObjectChangedEventArgs(new ObjectChangedEventArgs(device, new PropertyChangedEventArgs("Name"))) },
            new object[] { device, NotifyCollectionChangedAction.Add },
        });

        // A patch is still produced from the records that follow the skipped one.
        Assert.NotNull(group.GetLastPatch());
    }

    [Fact]
    public void UndoOfARemovedPropertyRecordedWithCollectionEventArgsSetsItBack()
    {
        var (graph, device) = NewGraph();
        device.SetProperty("ItemNotes", "first");
        var removed = new KeyValuePair<string, object>("ItemNotes", "first");
        // Set and removed before the group is built, so the graph already holds the state after
        // removal, and the removed pair is kept for the record.
        device.RemoveProperty("ItemNotes");
        var group = new GraphPatchGroup();
        group.AddFromPatchValue(graph);

        group.AddFromRecordedObjects(new[]
        {
            new object[] { device, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed), NotifyCollectionChangedAction.Remove },
        });
        // Undoing the removal writes the old value back to the device.
        group.CallPatchInverseActions();

        Assert.Equal("first", device.GetProperty("ItemNotes"));
    }
}
