using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.ComponentModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// Network configuration: in the logical view the ConfiguratorCore lists the devices of a project that are not yet
/// placed, places one at the position handed in, and shows the PROFINET network its interface is connected to.
/// </summary>
[Collection("ServiceLocator")]
public class NetworkJobTests
{
    [Fact]
    public void TheCorePlacesADeviceAndShowsItsProfinetNetwork()
    {
        var graph = new SolutionGraph();
        var solution = graph.CreateSolution("S");
        var project = graph.CreateProject(solution, "P");
        var controller = graph.CreateDevice(project, "PLC", "S7_1500");
        var ioDevice = graph.CreateDevice(project, "ET 200SP", "ET200_SP");
        var controllerInterface = AddProfinetInterface(graph, controller, "CPU");
        AddProfinetInterface(graph, ioDevice, "IM");
        var network = SolutionFactory.CreateNetwork("Ethernet");
        network.Name = "PN/IE_1";
        graph.GetSolution().Add(network, graph);
        NetworkHelper.Connect(graph, controllerInterface, network);

        // The core's view states read the solution graph and the product service through the service locator.
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<ISolutionGraph>()).Returns(graph);
        locator.Setup(l => l.GetInstance<IProductService>()).Returns(Mock.Of<IProductService>());
        ServiceLocator.SetLocatorProvider(() => locator.Object);

        // The constructor names 283's IPopupService (whose signatures need PresentationFramework, missing on this host):
        // the core is set up as its constructor sets it, without running it.
        var core = (ConfiguratorCore)RuntimeHelpers.GetUninitializedObject(typeof(ConfiguratorCore));
        Set(core, "_logicalConfiguratorState", new LogicalConfiguratorState());
        Set(core, "_physicalConfiguratorState", new PhysicalConfiguratorState());
        Set(core, "_selectedObjects", new List<object>());
        Set(core, "<ProductService>k__BackingField", Mock.Of<IProductService>());
        Set(core, "<SolutionGraph>k__BackingField", graph);
        core.CurrentConfiguratorType = ConfiguratorTypes.Logical;

        Assert.Equal(new[] { ioDevice, controller }, core.GetOrderedNotPlacedDevices(project).ToArray());
        Assert.Contains("Profinet", core.GetCompatibleNetworkTypes());

        core.SetPlacementInformation(new NetworkingPlacementChangedCommand.PlacementTuple { Device = controller, X = 120, Y = 40 });

        var placement = controller.LogicalNetworkProperties;
        Assert.True(placement.IsPlaced);
        Assert.True(placement.Visibility);
        Assert.Equal(120d, placement.X);
        Assert.Equal(40d, placement.Y);
        Assert.Equal(0, placement.Z);
        Assert.Equal(new[] { ioDevice }, core.GetOrderedNotPlacedDevices(project).ToArray());
        Assert.Equal(new[] { network }, core.GetNetworks(controller).ToArray());
        Assert.Empty(core.GetNetworks(ioDevice));
        Assert.Single(core.GetLogicalConnections());
    }

    private static void Set(object target, string field, object value) =>
        typeof(ConfiguratorCore).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);

    private static NetworkInterface AddProfinetInterface(SolutionGraph graph, Device device, string module)
    {
        var rack = graph.CreateRack(device, "RAIL");
        var article = graph.CreateModule(graph.CreateSlot(rack, "1", 1), module);
        var networkInterface = SolutionFactory.CreateNetworkInterface("PROFINET interface_1", "Profinet", 0);
        article.Add(networkInterface, graph);
        return networkInterface;
    }
}
