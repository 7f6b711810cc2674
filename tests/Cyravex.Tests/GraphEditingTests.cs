/*
 * Covers editing in the graph libraries: cloning a node with persistent properties, rejecting a
 * rename or an edge whose id is already in use, building patches from collection change events,
 * and resolving graph paths over typed XNode subclasses. Each test builds its own graph through
 * GraphFactory or XGraphFactory. The failure tests check the graph's state after the exception,
 * not only that one was thrown.
 */
using System.Collections.Specialized;
using Cyravex.Graph;
using Cyravex.Graph.GraphPathValues;
using Cyravex.Undo;
using Cyravex.XGraph;
using Xunit;

namespace Cyravex.Tests;

public class GraphEditingTests
{
    /// <summary>
    /// Motor has two constructors, and only the one-argument constructor sets CatalogNumber. The
    /// (catalogNumber, slot) constructor ignores its arguments.
    /// </summary>
    private class Motor : Node
    {
        public Motor(string catalogNumber, int slot)
        {
        }

        public Motor(string catalogNumber)
        {
            CatalogNumber = catalogNumber;
        }

        [Persistent]
        public string CatalogNumber { get; set; }

        [Persistent]
        public double? Power { get; set; }
    }

    private class Plant : XNode { }

    private class Device : XNode { }

    [Fact]
    public void Clone_uses_the_constructor_that_fits_and_keeps_a_missing_number()
    {
        var motor = new Motor("1LE1") { Name = "M1" };

        var clone = (Motor)motor.Clone();

        Assert.Equal("1LE1", clone.CatalogNumber);
        // Power was never set, so the clone must keep null and not turn it into 0.
        Assert.Null(clone.Power);
    }

    [Fact]
    public void Failed_renames_and_duplicate_edges_leave_the_graph_unchanged()
    {
        var factory = new GraphFactory();
        var graph = factory.CreateGraph();
        INode first = factory.CreateNode(), second = factory.CreateNode(), third = factory.CreateNode();
        graph.AddNode(first);
        graph.AddNode(second);
        graph.AddNode(third);
        var edge = factory.CreateEdge(first, second);
        graph.AddEdge(edge);
        var duplicate = factory.CreateEdge(first, third);
        // Copying the id of an existing edge onto the new edge makes AddEdge reject it.
        duplicate.Id = edge.Id;
        var oldId = first.Id;

        // second.Id is already in use, so renaming first to it must throw.
        Assert.ThrowsAny<ArgumentException>(() => graph.ChangeId(first, second.Id));
        Assert.ThrowsAny<ArgumentException>(() => graph.AddEdge(duplicate));

        // After both failures, first keeps its old id and is still found under it, and third has
        // no incoming edge from the rejected duplicate.
        Assert.Equal(oldId, first.Id);
        Assert.Same(first, graph.GetNode(oldId));
        Assert.Empty(graph.GetIncomingEdges(third));
    }

    [Fact]
    public void XGraph_rename_to_a_used_id_keeps_the_node()
    {
        var graph = new XGraphFactory().CreateGraph();
        XNode first = new XNode(), second = new XNode();
        graph.AddNode(first);
        graph.AddNode(second);
        var oldId = first.Id;

        Assert.ThrowsAny<ArgumentException>(() => graph.ChangeId(first, second.Id));

        Assert.Same(first, graph.GetNode(oldId));
        Assert.Same(second, graph.GetNode(second.Id));
    }

    [Fact]
    public void Patches_from_collection_changes_name_the_property_and_relink_edges()
    {
        var factory = new GraphFactory();
        var graph = factory.CreateGraph();
        INode source = factory.CreateNode(), target = factory.CreateNode(), other = factory.CreateNode();
        var edge = factory.CreateEdge(source, target);
        var patchFactory = new GraphPatchFactory();
        var root = patchFactory.CreatePatch(graph);
        var note = new KeyValuePair<string, object>("Note", "x");

        // Local helper that passes the element, the change event and the event's action as the
        // patch arguments, with root as the parent patch.
        AbstractPatch<IGraph> Create(PatchFactoryAction action, IGraphElement element, NotifyCollectionChangedEventArgs args) =>
            patchFactory.CreatePatch<object, object>(root, null, action, new List<object> { element, args, args.Action });

        var added = Create(PatchFactoryAction.Add, source, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, note));
        var removed = Create(PatchFactoryAction.Remove, source, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, note));
        // A Replace event on an edge whose new item is Source=other and whose old item is
        // Source=source.
        var relinked = Create(PatchFactoryAction.Replace, edge, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
            new KeyValuePair<string, object>("Source", other), new KeyValuePair<string, object>("Source", source)));

        // Adding and removing the Note entry both give a patch whose Location is the key "Note".
        Assert.Equal("Note", ((Patch<IGraph, object, IGraphElement>)added).Location);
        Assert.Equal("Note", ((Patch<IGraph, object, IGraphElement>)removed).Location);
        // The replacement on an edge yields a patch typed for IEdge.
        Assert.IsType<Patch<IGraph, object, IEdge>>(relinked);
    }

    [Fact]
    public void Edge_term_after_a_node_term_keeps_the_edges_of_every_matched_node()
    {
        var factory = new XGraphFactory();
        var graph = factory.CreateGraph();
        var plant = new Plant();
        Device first = new Device(), second = new Device();
        // The plant gets two Device children, and each of them gets one outgoing edge to a plain
        // XNode.
        graph.AddEdge(factory.CreateEdge(plant, first));
        graph.AddEdge(factory.CreateEdge(plant, second));
        var firstEdge = factory.CreateEdge(first, new XNode());
        var secondEdge = factory.CreateEdge(second, new XNode());
        graph.AddEdge(firstEdge);
        graph.AddEdge(secondEdge);

        // The path is built from secondEdge only, yet firstEdge is expected too, because both
        // edges start at a Device under the same Plant.
        var path = new GraphPathFactory<IXGraph, IXNode, IXEdge>().CreateGraphPathToParent<Plant>(graph, secondEdge);
        var found = GraphPathHelper<IXGraph, IXNode, IXEdge>.GetGraphElements(graph, path, (e, _) => e).ToList();

        Assert.Equal(2, found.Count);
        Assert.Contains(firstEdge, found);
        Assert.Contains(secondEdge, found);
    }
}
