/*
 * Builds articles with Ethernet interfaces and ports in one project and links ports in pairs with
 * a cable, giving each end its own plug connector. NetworkExplorer then walks these links, either
 * from one article to another or from an interface back to the articles that matter for it. A
 * third test builds a port filter for a drive controller CPU, with IProductService replaced by a
 * DispatchProxy that answers every article group question with true.
 */
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Business.SelectionTool.Specific.Network.Ports;
using Xunit;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>
/// The network walk of part 032 over articles whose ports are linked by cables.
/// </summary>
public class NetworkTests
{
    /// <summary>
    /// Each test instance gets its own graph with one solution and one project, set up in the
    /// constructor.
    /// </summary>
    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();
    private readonly Project _project;

    public NetworkTests()
    {
        _graph.Add(SolutionFactory.CreateSolution("Plant"));
        _project = _graph.CreateProject(_graph.GetSolution(), "Line 1");
    }

    /// <summary>
    /// Each call creates a separate device of the given type that holds one module, so every
    /// article sits in a device of its own.
    /// </summary>
    private Article ModuleInDevice(string name, string deviceType = "S7_1500")
    {
        var device = _graph.CreateDevice(_project, name, deviceType);
        return _graph.CreateModule(device, "6ES7 " + name);
    }

    private List<Port> AddInterface(Article article, string name, int portCount)
    {
        var networkInterface = SolutionFactory.CreateNetworkInterface(name, "Ethernet", null);
        article.Add(networkInterface, _graph);
        // Ports are named P1, P2 and so on, numbered from 1 in the order they are returned.
        var ports = Enumerable.Range(1, portCount).Select(i => SolutionFactory.CreatePort("P" + i, networkInterface, "RJ45", i)).ToList();
        _graph.AddPorts(networkInterface, ports);
        return ports;
    }

    /// <summary>
    /// A cable joins two ports through two connectors: each port gets a Plug connector, and both
    /// connectors are connected to the same cable node.
    /// </summary>
    private void Link(Port a, Port b)
    {
        var cable = SolutionFactory.CreateCable("6XV1870-3QH20", 2);
        _graph.AddNode(cable);
        NetworkHelper.Connect(_graph, NetworkHelper.AddConnector(_graph, a, "Plug"), cable);
        NetworkHelper.Connect(_graph, NetworkHelper.AddConnector(_graph, b, "Plug"), cable);
    }

    [Fact]
    public void AWayRunsFromTheStartOverEachArticleToTheEnd()
    {
        var start = ModuleInDevice("Start");
        var middle = ModuleInDevice("Middle");
        var end = ModuleInDevice("End");
        // Middle gets two ports, one facing Start and the other facing End.
        var middlePorts = AddInterface(middle, "X1", 2);
        Link(AddInterface(start, "X1", 1)[0], middlePorts[0]);
        Link(middlePorts[1], AddInterface(end, "X1", 1)[0]);

        // The articles form a single chain, so exactly one way exists.
        var way = Assert.Single(new NetworkExplorer().AllWaysFromTo(_graph, start, end));

        // The way lists the articles in walking order, with the start and end included.
        Assert.Equal([start, middle, end], way);
    }

    [Fact]
    public void AnInterfaceOfAnArticleWithoutDeviceGivesThatArticle()
    {
        // The module is added straight to the graph with no device above it.
        var article = SolutionFactory.CreateModule("6ES7 Loose");
        _graph.AddNode(article);
        AddInterface(article, "X1", 1);

        // With no device above it, the interface's own article is the relevant one.
        var relevant = new NetworkExplorer().RelevantArticlesOfNetworkInterface(_graph, article.GetNetworkInterfacesDirect(_graph).Single());

        Assert.Equal([article], relevant);
    }

    /// <summary>
    /// DispatchProxy implements IProductService at run time: IsMemberOfArticleGroup always returns
    /// true, and every other member returns null.
    /// </summary>
    public class CpuProductService : DispatchProxy
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            targetMethod.Name == nameof(IProductService.IsMemberOfArticleGroup) ? true : null;
    }

    [Fact]
    public void ADriveControllerPortWithAnotherInterfaceNameAllowsEveryPlug()
    {
        // The device type S7_1500_Drive_Controller selects the drive controller case, and the
        // interface is named X1.
        var cpu = ModuleInDevice("Cpu", "S7_1500_Drive_Controller");
        var port = AddInterface(cpu, "X1", 1)[0];
        var productService = DispatchProxy.Create<IProductService, CpuProductService>();
        var plugs = new[] { SolutionFactory.CreatePlug("6ES7972-0BB61-0XA0"), SolutionFactory.CreatePlug("6GK1901-1BB10-2AA0") };

        var filter = new PortFilterFactory().ProduceFilter(port, _graph, productService);

        // The filter passes both plugs through unchanged and in the given order.
        Assert.Equal(plugs, filter.FilterPlugs(plugs, port));
    }
}
