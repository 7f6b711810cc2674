/*
 * Runs PlacementAutoRule and ResetDeviceLocationAutoRule in a GeneralFinal group after
 * CreateDeviceGraphRule. The service locator is pointed at a placement service that lines devices
 * up in a row. The locator is a DispatchProxy that returns that one service from every call, so
 * any lookup the rule makes yields PlacementInARow. The test checks that both devices end up
 * placed, with the X values that service hands out in both network views.
 */
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.ServiceLocation;
using Xunit;

namespace Cyravex.Rules.Tests;

/// <summary>
/// Automatic placement in the network views (GeneralFinal): PlacementAutoRule waits for ResetDeviceLocationAutoRule,
/// then writes the free positions that the placement service (016's, which needs WPF geometry) finds for the devices.
/// </summary>
public class PlacementRulesTests
{
    [Fact]
    public void TwoNewDevicesArePlacedAfterTheLayoutReset()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var project = graph.GetProjects(graph.GetSolution()).First();
        var plc = graph.CreateDevice(project, "PLC_1", "S7_1500");
        var io = graph.CreateDevice(project, "IO_1", "ET200_SP");
        // The locator provider is set before the engine runs, so every lookup during the run
        // returns PlacementInARow.
        ServiceLocator.SetLocatorProvider(() => Locator.Create(new PlacementInARow()));

        var createDeviceGraph = new CreateDeviceGraphRule();
        var placement = new PlacementAutoRule();
        var reset = new ResetDeviceLocationAutoRule();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(RulesPrototypeTests.Fake<IProductService>.Create());
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        // Placement before the reset it waits for: the engine fires it again once the reset is marked done.
        var final = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralFinal", new NormalizedFunc<object>(o => true), [placement, reset]);
        // Rules are added before the groups that list them, in the same order as the other rule
        // tests.
        engine.AddRule(createDeviceGraph);
        engine.AddRule(placement);
        engine.AddRule(reset);
        engine.AddGroup(initial);
        engine.AddGroup(final);
        engine.Assert(plc, io);

        engine.FireAllRules([initial], [final], []);

        Assert.Contains(placement, engine.FiredRules);
        // IO_1 sorts before PLC_1 by name, so it gets X 0 and the PLC gets X 100. The logical and
        // physical views must show the same X.
        foreach (var (device, x) in new[] { (io, 0d), (plc, 100d) })
        {
            Assert.True(device.LogicalNetworkProperties.IsPlaced);
            Assert.Equal(x, device.LogicalNetworkProperties.X);
            Assert.Equal(x, device.PhysicalNetworkProperties.X);
        }
    }

    /// <summary>Places the devices it is handed side by side, 100 apart.</summary>
    private sealed class PlacementInARow : INetworkDevicePlacementService
    {
        /// <summary>
        /// Ignores the network types, the selector and the image type. Devices sorted by name get X
        /// = 100 × index and Y = 40, with both flags true.
        /// </summary>
        public IEnumerable<Tuple<Device, NetworkPlacementData>> FindFreeDevicePositions(IEnumerable<Device> devices, IEnumerable<string> supportedNetworkTypes,
            Func<Device, NetworkPlacement> networkPlacementSelector, ImageTypes imageType) =>
            devices.OrderBy(d => d.Name).Select((d, i) => Tuple.Create(d, new NetworkPlacementData(true, true, 100d * i, 40d)));

        /// <summary>
        /// Always 0, whatever graph or interfaces it is given.
        /// </summary>
        public double FindYPositionForNewLogicalNetwork(ISolutionGraph graph, IEnumerable<NetworkInterface> networkInterfaces) => 0;
    }

    /// <summary>
    /// Implements IServiceLocator through DispatchProxy: every interface call, whatever its name or
    /// arguments, returns the one stored service.
    /// </summary>
    private class Locator : DispatchProxy
    {
        private object? _service;

        /// <summary>
        /// DispatchProxy.Create builds the proxy first; the service is then stored on it through a
        /// cast back to Locator.
        /// </summary>
        public static IServiceLocator Create(object service)
        {
            var locator = Create<IServiceLocator, Locator>();
            ((Locator)(object)locator)._service = service;
            return locator;
        }

        protected override object? Invoke(MethodInfo? method, object?[]? args) => _service;
    }
}
