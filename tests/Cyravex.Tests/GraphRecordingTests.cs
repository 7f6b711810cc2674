/*
 * Checks two parts of the change recording. The first test feeds a recording strategy from a
 * graph's ObjectChanged events and reads it back through the helper as ordered add and remove
 * pairs. The second test shows that the inverse of an XGraph remove patch restores the removed
 * node.
 */
using System.Collections.Specialized;
using Cyravex.Graph;
using Cyravex.Undo;
using Cyravex.XGraph;
using Xunit;

namespace Cyravex.Tests;

public class GraphRecordingTests
{
    [Fact]
    public void Helper_reports_nodes_added_to_and_removed_from_a_recorded_graph()
    {
        var factory = new GraphFactory();
        var graph = factory.CreateGraph();
        var node = factory.CreateNode();
        var strategy = new GraphRecordingStrategy();
        // The strategy learns of changes only through this handler, so it has to be attached
        // before the node is added and removed.
        graph.ObjectChanged += (sender, args) => strategy.AddObject(sender, args);

        graph.AddNode(node);
        graph.RemoveNode(node);

        var changes = GraphRecordingStrategyHelper.GetObjectsAddedOrRemovedFromGraph(strategy).ToList();

        Assert.Equal(
            new[]
            {
                new KeyValuePair<NotifyCollectionChangedAction, object>(NotifyCollectionChangedAction.Add, node),
                new KeyValuePair<NotifyCollectionChangedAction, object>(NotifyCollectionChangedAction.Remove, node),
            },
            changes);
    }

    [Fact]
    public void Undoing_a_node_removal_puts_the_node_back_into_the_xgraph()
    {
        var graph = new XGraphFactory().CreateGraph();
        var node = new XNode();
        graph.AddNode(node);
        var patchFactory = new XGraphPatchFactory();
        // The patch is built while the node is still in the graph and carries the node and the
        // Remove action, so that its inverse re-adds that same instance.
        var patch = patchFactory.CreatePatch<object, object>(
            patchFactory.CreatePatch(graph), null, PatchFactoryAction.Remove,
            new List<object> { node, NotifyCollectionChangedAction.Remove });
        graph.RemoveNode(node);

        patch.InverseAction();

        Assert.Same(node, graph.GetNode(node.Id));
    }
}
