/*
 * Round-trips a two-node graph through the XML serializer and through the binary
 * SerializationHelper. The graph is a Solution root with one Project child that carries a Note
 * property. The comparison covers node ids, names and types, the single edge and the property.
 * AssertSameShape also looks nodes up in the graph it read and walks their outgoing edges, so the
 * edge must join that graph's own nodes.
 */
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;
using Xunit;

namespace Cyravex.Tests;

public class GraphTests
{
    private static (IGraph Graph, INode Root, INode Child) CreateGraph()
    {
        var factory = new GraphFactory();
        var graph = factory.CreateGraph();
        var root = factory.CreateNode();
        root.Name = "Solution";
        root.Type = "Solution";
        var child = factory.CreateNode();
        child.Name = "Project 1";
        child.Type = "Project";
        child.SetProperty("Note", "first");
        graph.AddNode(root);
        graph.AddNode(child);
        graph.AddEdge(factory.CreateEdge(root, child));
        return (graph, root, child);
    }

    private static void AssertSameShape(IGraph expected, IGraph actual)
    {
        // Nodes are sorted by id on both sides, so the order in which they are read back does not
        // matter.
        Assert.Equal(expected.Nodes.Select(n => (n.Id, n.Name, n.Type)).OrderBy(n => n.Id), actual.Nodes.Select(n => (n.Id, n.Name, n.Type)).OrderBy(n => n.Id));
        var edge = actual.Edges.Single();
        var expectedEdge = expected.Edges.Single();
        Assert.Equal(expectedEdge.Source.Id, edge.Source.Id);
        Assert.Equal(expectedEdge.Target.Id, edge.Target.Id);
        // The graph can be walked from its own nodes.
        Assert.Equal(expectedEdge.Target.Id, actual.GetNodesFromOutgoingEdges(actual.GetNode(expectedEdge.Source.Id)).Single().Id);
        Assert.Equal("first", actual.GetNode(expectedEdge.Target.Id).GetProperty("Note"));
    }

    [Fact]
    public void Graph_round_trips_through_the_xml_serializer()
    {
        var (graph, _, _) = CreateGraph();

        var xml = GraphXmlSerializer.Serialize(graph);
        // The XML is written out as text and parsed again, so the reader works on newly parsed
        // elements.
        var read = GraphXmlSerializer.Deserialize(XElement.Parse(xml.ToString()), new GraphFactory());

        AssertSameShape(graph, read);
    }

    [Fact]
    public void Graph_round_trips_through_the_binary_serialization_helper()
    {
        var (graph, _, _) = CreateGraph();

        var bytes = SerializationHelper.Serialize(graph);
        var read = SerializationHelper.Deserialize<IGraph>(bytes);

        AssertSameShape(graph, read);
    }

    [Fact]
    public void Removing_a_node_removes_its_edges_and_roots_follow_composite_edges()
    {
        var (graph, root, child) = CreateGraph();
        // Only root has no incoming edge, so it is the only root node.
        Assert.Equal(new[] { root }, graph.RootNodes);

        // Removing root also removes the only edge, which leaves child without a parent and makes
        // it the new root.
        graph.RemoveNode(root);

        Assert.Empty(graph.Edges);
        Assert.Equal(new[] { child }, graph.RootNodes);
    }
}
