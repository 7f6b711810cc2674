using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Moq;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// Plant configurator device building: a module that needs more than one power supply upgrade, a refused module
/// whose left module brought a supply, a mixed module without channels for the entered direction, and a result
/// without collected devices.
/// </summary>
[Collection("ServiceLocator")]
public class PlantConfiguratorDeviceBuildingTests
{
    private static readonly Dictionary<string, double> Supplies = new() { ["PS1"] = 1, ["PS2"] = 2, ["PS3"] = 3 };

    [Fact]
    public void AModuleIsKeptOnlyWithTheSupplyThatCarriesItAndTheReplacedSuppliesLeaveTheList()
    {
        var builder = CreateBuilder();

        // "M" draws 2.5 A: the first supply (1 A) and the next (2 A) are too weak, the third (3 A) carries it.
        Assert.True(builder.AddModule("M"));

        Assert.Equal(new[] { "M", "PS3" }, builder.Modules.Select(module => module.Mlfb).ToArray());
    }

    [Fact]
    public void ARefusedModuleTakesItsLeftModuleAlongAndKeepsTheSupplyThatModuleBrought()
    {
        var builder = CreateBuilder();

        // "X" needs "L" (0.5 A, which brings the first supply) on its left, and is then refused itself.
        Assert.False(builder.AddModule("X"));

        Assert.Equal(new[] { "PS1" }, builder.Modules.Select(module => module.Mlfb).ToArray());
    }

    [Fact]
    public void AMixedModuleWithoutInputChannelsGetsNoModulesForAnInputCount()
    {
        var products = new Mock<IProductService>();
        products.Setup(p => p.GetArticlePropertyValue("DQ8", It.IsAny<string>())).Returns(ValueWithUnit.CreateNull(null));
        products.Setup(p => p.GetArticlePropertyValue("DQ8", "DigitalOutputCount")).Returns(ValueWithUnit.Create(8));
        var row = new ModuleRowData { ModuleType = "PlantConfigurator.ModuleTypes.DigitalInputOutput", Mlfb = "DQ8" };
        var calculate = typeof(ModuleRowDataHelper).GetMethod("CalculateCountsMixed", BindingFlags.NonPublic | BindingFlags.Static)!;

        // 5 inputs and 3 outputs, no reserve: no module of this type can take an input.
        calculate.Invoke(null, new object[] { Wrapper(products.Object), row, 0, 5, 3 });

        Assert.Equal(0, row.ModuleCount);
        Assert.Equal(5, row.TargetSignalCountInput);
    }

    [Fact]
    public void AConfigurationWithoutCollectedDevicesGetsNoNetworkingGroups()
    {
        var calculator = (ResultCalculator)RuntimeHelpers.GetUninitializedObject(typeof(ResultCalculator));
        var createGroupIds = typeof(ResultCalculator).GetMethod("CreateNetworkingGroupIds", BindingFlags.NonPublic | BindingFlags.Instance)!;

        createGroupIds.Invoke(calculator, new object[] { new DeviceCollector() });
    }

    private static PowerBudgetBuilder CreateBuilder()
    {
        var products = new Mock<IProductService>();
        products.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>())).Returns(ValueWithUnit.CreateNull(null));
        products.Setup(p => p.GetArticlePropertyValue(It.IsIn<string>(Supplies.Keys), "CurrentSupplyBackplaneBus"))
                .Returns((string mlfb, string _) => ValueWithUnit.Create(Supplies[mlfb], Unit.Ampere));
        products.Setup(p => p.GetArticleGroupMembers("Station", EditionsFilterMode.Use, "PowerModule24V")).Returns(Supplies.Keys);
        products.Setup(p => p.GetArticlesForDeviceType("Station", false, EditionsFilterMode.None, false)).Returns(new[] { "RAIL" });
        products.Setup(p => p.GetArticleType("RAIL")).Returns("R");
        products.Setup(p => p.GetArticleProperties(It.IsAny<DeviceFamily>(), It.IsAny<DeviceType>()))
                .Returns(new Dictionary<PropertyGridItem, IEnumerable<Condition>>());
        products.Setup(p => p.GetNetworkInterfacesWithNetworkPorts(It.IsAny<string>())).Returns(new Dictionary<NetworkInterface, IEnumerable<Port>>());
        ServiceLocator.SetLocatorProvider(() => Mock.Of<IServiceLocator>());

        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Station", "Station");
        var rack = graph.CreateRack(device, "RAIL");
        var slots = Enumerable.Range(1, 4).Select(position => graph.CreateSlot(rack, position.ToString(), position)).ToList();
        return new PowerBudgetBuilder(Wrapper(products.Object), graph, device, slots);
    }

    /// <summary>
    /// The wrapper's constructor names 283's IPopupService, which this host cannot load: it is created without it and
    /// given the product service and the member cache that the builder and the row helper read.
    /// </summary>
    private static ServiceWrapper Wrapper(IProductService products)
    {
        var wrapper = (ServiceWrapper)RuntimeHelpers.GetUninitializedObject(typeof(ServiceWrapper));
        Set(wrapper, "<ProductService>k__BackingField", products);
        Set(wrapper, "_articleGroupMembersCache", new Dictionary<Tuple<string, string>, List<string>>());
        return wrapper;
    }

    private static void Set(ServiceWrapper wrapper, string field, object value) =>
        typeof(ServiceWrapper).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(wrapper, value);

    /// <summary>
    /// A station whose only limits are the power budget ("M" draws 2.5 A, "L" 0.5 A from the supply plugged last) and
    /// "X", which needs "L" on its left and is refused.
    /// </summary>
    private sealed class PowerBudgetBuilder : BuilderBase
    {
        private readonly IList<Slot> _slots;

        public PowerBudgetBuilder(ServiceWrapper wrapper, ISolutionGraph graph, Device device, IList<Slot> slots)
            : base(wrapper, graph, new DeviceInfo("Station", 1000, false, "Profinet", new DeviceType("Station", null)), device) => _slots = slots;

        protected override int RackOrderQuantity => 1;

        protected override void CreateSlots(Rack rack)
        {
        }

        protected override string GetNecessaryLeftModule(string currentModuleMlfb) => currentModuleMlfb == "X" ? "L" : null;

        protected override bool CanPlugModule(string mlfb) => mlfb != "X";

        protected override Slot GetPluggableSlot(Module module) => _slots.FirstOrDefault(slot => !slot.HasModule(SolutionGraph));

        protected override bool ModuleCountExceeded() => false;

        protected override bool IsDeviceTooLong() => false;

        protected override bool AddressSpaceExceeded() => false;

        protected override bool LoadPowerExceeded()
        {
            var supply = Modules.LastOrDefault(module => Supplies.ContainsKey(module.Mlfb));
            var load = Modules.Sum(module => module.Mlfb switch { "M" => 2.5, "L" => 0.5, _ => 0 });
            return load > (supply == null ? 0 : Supplies[supply.Mlfb]);
        }
    }
}
