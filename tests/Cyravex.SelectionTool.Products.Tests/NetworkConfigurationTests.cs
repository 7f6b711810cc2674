/*
 * Network configurator tests on a real solution graph that holds one device. AddInterface hangs
 * each network interface on its own new rack, slot and module of that device. CreateCore builds a
 * ConfiguratorCore without its constructor and sets only the state objects, the selection list and
 * the services that the view models under test read. The first test replaces static layout hooks
 * and has to restore them in finally, because other tests share those hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Dialogs;
using Moq;
using Xunit;
using OtherDeviceNetworkInterfaceViewModel = Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels.NetworkInterfaceViewModel;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// Network configuration: the line from an interface up to a network drawn above it, editing the plug of a port
/// whose cable is preassembled, and the position an other device's interface takes when the typed one is held.
/// </summary>
[Collection("ServiceLocator")]
public class NetworkConfigurationTests
{
    private readonly SolutionGraph _graph = new();
    private readonly Device _device;

    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts from a fresh graph holding
    /// one solution, one project and one device.
    /// </summary>
    public NetworkConfigurationTests() =>
        _device = _graph.CreateDevice(_graph.CreateProject(_graph.CreateSolution("S"), "P"), "PLC", "S7_1500");

    [Fact]
    public void TheLineToANetworkAboveTheInterfaceRunsUpFromTheInterfaceToTheNetwork()
    {
        var networkInterface = AddInterface("Profinet");
        var network = SolutionFactory.CreateNetwork("Profinet");
        _graph.GetSolution().Add(network, _graph);
        // Connect creates the logical connection that the line view model below is built from; the
        // device's logical network visibility and the logical configurator type are then set for
        // that view.
        NetworkHelper.Connect(_graph, networkInterface, network);
        _device.LogicalNetworkProperties.Visibility = true;
        var core = CreateCore(Mock.Of<IProductService>());
        core.CurrentConfiguratorType = ConfiguratorTypes.Logical;

        // The network lies at 20, the interface from 200 to 230.
        ConfiguratorLayoutHelper.CalculatAbsolutYPosition = element => element is Network ? 20 : 200;
        // These layout hooks are static and shared, so they are replaced only for the span of the
        // try block and reset in finally.
        ConfiguratorLayoutHelper.CalculatHeight = _ => 30;
        try
        {
            var line = new LogicalConnectionViewModel(NetworkHelper.GetLogicalConnection(_graph, networkInterface), core);

            Assert.True(line.Visibility);
            // The line starts at the network's 20 and is 182 high, so it ends at 202, two units
            // below the interface's top at 200.
            Assert.Equal(20d, line.Y);
            Assert.Equal(182d, line.Height);
        }
        finally
        {
            // The static hooks set above are reset here even when an assertion failed.
            ConfiguratorLayoutHelper.CleanPropierties();
        }
    }

    [Fact]
    public void EditingThePlugOfAPortWithAPreassembledCableOffersThePlugFromTheCable()
    {
        // The port is created on an Ethernet interface with an RJ45 plug type and registered on
        // that interface before a plug and a cable are attached to it.
        var port = SolutionFactory.CreatePort("P1", AddInterface("Ethernet"), "PlugTypeRJ45", 1);
        _graph.AddPorts(port.NetworkInterface, new List<Port> { port });
        var plug = NetworkHelper.AddPlug(_graph, port, SolutionFactory.CreatePlug("6GK1901-1BB10-2AA0"));
        var cable = SolutionFactory.CreateCable("6XV1871-5BH20", 2);
        _graph.AddNode(cable);
        NetworkHelper.Connect(_graph, plug, cable);
        var products = new Mock<IProductService>();
        // Every article property reads as a null value except the cable's Preassambled property,
        // which returns true; Moq lets the later, more specific setup win.
        products.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>())).Returns(ValueWithUnit.CreateNull(null));
        products.Setup(p => p.GetArticlePropertyValue(cable.Mlfb, "Preassambled")).Returns(ValueWithUnit.Create(true));

        // The view model receives the plug together with its only physical connection, viewed from
        // the left plug side.
        var portArea = new PortManagerViewModel(CreateCore(products.Object),
            Tuple.Create<IConnector, PhysicalConnection>(plug, _graph.GetPhysicalConnections(plug).Single()), PortManagerViewModel.LeftPlugConnectionSide);

        // Because the cable is preassembled, no plug is selected, and the info text points to the
        // plug that comes with the cable.
        Assert.Null(portArea.SelectedPlug);
        Assert.Equal("PortManagerView.PlugFromCable", portArea.InfoTextId);
    }

    [Fact]
    public void TypingAPositionThatAnotherInterfaceHoldsMovesTheInterfaceToAFreePosition()
    {
        // The two interfaces are stored at positions 0 and 1, which are shown as 1 and 2.
        var first = AddInterface("Ethernet", 0);
        var second = AddInterface("Ethernet", 1);

        // The positions are shown one-based: "1" is the first interface's position.
        new OtherDeviceNetworkInterfaceViewModel(_graph, second, Mock.Of<IProductService>()).PositionInArticle = "1";

        // Typing "1" asks for stored position 0, which the first interface holds; the first
        // interface keeps it, and the second moves to 2 instead of staying at 1.
        Assert.Equal(0, first.PositionInArticle);
        Assert.Equal(2, second.PositionInArticle);
    }

    private NetworkInterface AddInterface(string networkType, int position = 0)
    {
        // Every call creates a new rack, slot and module under the test device and adds exactly
        // one interface to that module.
        var article = _graph.CreateModule(_graph.CreateSlot(_graph.CreateRack(_device, "RAIL"), "1", 1), "CPU");
        // The interface is named X followed by its one-based position, for example X1 for position
        // 0.
        var networkInterface = SolutionFactory.CreateNetworkInterface("X" + (position + 1), networkType, position);
        article.Add(networkInterface, _graph);
        return networkInterface;
    }

    /// <summary>
    /// The constructor names 283's IPopupService (whose signatures need PresentationFramework, missing on this host):
    /// the core gets the graph and the services the view models read.
    /// </summary>
    private ConfiguratorCore CreateCore(IProductService products)
    {
        // No constructor runs, so the two configurator states and the selection list must be
        // created here; any field that is not set stays null.
        var core = (ConfiguratorCore)RuntimeHelpers.GetUninitializedObject(typeof(ConfiguratorCore));
        Set(core, "_logicalConfiguratorState", new LogicalConfiguratorState());
        Set(core, "_physicalConfiguratorState", new PhysicalConfiguratorState());
        Set(core, "_selectedObjects", new List<object>());
        Set(core, "<ProductService>k__BackingField", products);
        Set(core, "<SolutionGraph>k__BackingField", _graph);
        Set(core, "<CommercialService>k__BackingField", Mock.Of<ICommercialService>());
        return core;
    }

    /// <summary>
    /// The field is looked up by name on ConfiguratorCore itself; a stale name makes GetField
    /// return null, and the call then throws.
    /// </summary>
    private static void Set(ConfiguratorCore core, string field, object value) =>
        typeof(ConfiguratorCore).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(core, value);
}
