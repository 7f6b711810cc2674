/*
 * Checks how GraphPathFactory writes graph paths as text and how GraphPathHelper.GetGraphElements
 * resolves them on a small graph: a Plant with a Device child and a plain XNode child. Resolve
 * hands over a copy lookup that returns each element unchanged unless a test supplies its own.
 */
using Cyravex.Graph;
using Cyravex.Graph.GraphPathValues;
using Cyravex.XGraph;
using Xunit;

namespace Cyravex.Tests;

public class GraphPathTests
{
    private class Plant : XNode { }

    private class Device : XNode { }

    private static (IXGraph Graph, Plant Plant, Device Device, IXEdge Edge) CreateGraph()
    {
        var factory = new XGraphFactory();
        var graph = factory.CreateGraph();
        var plant = new Plant();
        var device = new Device();
        var edge = factory.CreateEdge(plant, device);
        graph.AddEdge(edge);
        // The plant's second child is a plain XNode, so a path that ends at the Device type must
        // leave it out.
        graph.AddEdge(factory.CreateEdge(plant, new XNode()));
        return (graph, plant, device, edge);
    }

    private static List<IGraphElement> Resolve(IXGraph graph, string path, Func<IGraphElement, int, IGraphElement> copyLookup = null)
        => GraphPathHelper<IXGraph, IXNode, IXEdge>.GetGraphElements(graph, path, copyLookup ?? ((e, _) => e)).ToList();

    [Fact]
    public void Direct_path_resolves_the_element_and_its_template_copy()
    {
        var (graph, _, device, _) = CreateGraph();
        var factory = new GraphPathFactory<IXGraph, IXNode, IXEdge>();

        var path = factory.CreateDirectNodeGraphPath(new GraphElementInstanceId(device));
        // The doubled braces in the interpolated string are literal braces, so the expected text
        // holds only the device's id.
        Assert.Equal($"GraphPath{{G{{Id={device.Id}}}}}", path);
        Assert.Equal(new IGraphElement[] { device }, Resolve(graph, path));

        var copy = new XNode();
        // With instance index 2, the lookup receives the device and 2, and the element it returns
        // replaces the device in the result.
        var copyPath = factory.CreateDirectNodeGraphPath(new GraphElementInstanceId(device, 2));
        Assert.Equal(new IGraphElement[] { copy }, Resolve(graph, copyPath, (e, index) => e == device && index == 2 ? copy : null));
    }

    [Fact]
    public void Paths_to_the_parent_resolve_the_node_and_the_edge()
    {
        var (graph, plant, device, edge) = CreateGraph();
        var factory = new GraphPathFactory<IXGraph, IXNode, IXEdge>();

        var nodePath = factory.CreateGraphPathToParent<Plant>(graph, device);
        // The path names the Plant type, then the Device type, and resolves to the single Device,
        // not to the plain XNode child.
        Assert.Equal("GraphPath{N{Type=Plant}N{Type=Device}}", nodePath);
        Assert.Equal(new IGraphElement[] { device }, Resolve(graph, nodePath));

        var edgePath = factory.CreateEdgePathToParent<Plant>(graph, edge, new GraphElementInstanceId(plant));
        Assert.Equal(new IGraphElement[] { edge }, Resolve(graph, edgePath));
    }
}
