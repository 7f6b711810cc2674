/*
 * Tests the search algorithms on graphs built with the Node and Edge helpers, which add every
 * element they create to _graph. xUnit creates a new instance of the class for each test, so every
 * test starts from an empty graph.
 */
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Xunit;

namespace Cyravex.Tests;

public class GraphSearchTests
{
    private readonly GraphFactory _factory = new();
    private readonly IGraph _graph;

    public GraphSearchTests() => _graph = _factory.CreateGraph();

    private INode Node(string name)
    {
        var node = _factory.CreateNode();
        node.Name = name;
        _graph.AddNode(node);
        return node;
    }

    private IEdge Edge(INode source, INode target)
    {
        var edge = _factory.CreateEdge(source, target);
        _graph.AddEdge(edge);
        return edge;
    }

    [Fact]
    public void Depth_first_incoming_search_yields_every_edge_of_a_shared_ancestor()
    {
        // E is reached through B, C and D, which are all children of A. Searching backwards from E
        // must report all six edges, including each of A's three edges even though A is met three
        // times.
        INode a = Node("A"), b = Node("B"), c = Node("C"), d = Node("D"), e = Node("E");
        var edges = new[] { Edge(a, b), Edge(a, c), Edge(a, d), Edge(b, e), Edge(c, e), Edge(d, e) };

        var found = Search<IGraph, INode, IEdge>.DepthFirst.IncomingEdges(_graph, e).ToList();

        // Both sides are sorted by Id, so the test ignores the order in which edges are found.
        Assert.Equal(edges.OrderBy(x => x.Id), found.OrderBy(x => x.Id));
    }

    [Fact]
    public void Depth_first_outgoing_search_yields_each_edge_once_on_a_cycle()
    {
        INode a = Node("A"), x = Node("X"), y = Node("Y"), z = Node("Z");
        // Y points back to X and forms a cycle. Each of the four edges is expected exactly once,
        // so the search has to stop instead of looping.
        var edges = new[] { Edge(a, x), Edge(x, y), Edge(x, z), Edge(y, x) };

        var found = Search<IGraph, INode, IEdge>.DepthFirst.OutgoingEdges(_graph, a).ToList();

        Assert.Equal(edges.OrderBy(e => e.Id), found.OrderBy(e => e.Id));
    }

    [Fact]
    public void Breadth_first_search_skips_edges_the_predicate_excludes()
    {
        INode a = Node("A"), b = Node("B"), c = Node("C"), d = Node("D");
        var kept = Edge(a, b);
        Edge(a, c);
        Edge(c, d);

        // The predicate rejects the edge into C, so A to C is missing and so is C to D, which lies
        // beyond it.
        var found = BreathFirstSearch.OutgoingEdges(_graph, a, null, edge => edge.Target != c).ToList();

        Assert.Equal(new[] { kept }, found);
    }
}
