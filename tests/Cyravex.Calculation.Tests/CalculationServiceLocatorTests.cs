using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>The calculation service that the locator picks for a device family, computing its own limits.</summary>
public class CalculationServiceLocatorTests
{
    private readonly ProductData _data;
    private readonly Business.SelectionTool.Services.IProductService _productService;
    private readonly SolutionGraph _graph = new();
    private readonly CalculationServiceLocator _locator = new(null, null, null, null);

    public CalculationServiceLocatorTests() => (_productService, _data) = ProductData.Create();

    private (Device Device, Rack Rack) Station(string deviceType, string rackMlfb = "RAIL")
    {
        var device = _graph.CreateDevice(_graph.CreateProject(_graph.CreateSolution("S"), "P"), "Station", deviceType);
        return (device, _graph.CreateRack(device, rackMlfb));
    }

    private Module Plug(Rack rack, int position, string mlfb) => _graph.CreateModule(_graph.CreateSlot(rack, position.ToString(), position), mlfb);

    private CalculationResult Calculate(string deviceType, Device device, string valueName) =>
        _locator.GetCalculationDetailsService(new DeviceType(deviceType, new DeviceFamily("Family")), _productService)
            .CalculateAsResult(valueName, device, _graph);

    /// <summary>
    /// Controller (S7-300): the input address space sums one bit per digital channel and the
    /// resolution per analog channel of the signal modules in its racks.
    /// </summary>
    [Fact]
    public void ControllerAddressSpaceCountsTheChannelsOfItsSignalModules()
    {
        _data.Article("DI32", "ElectronicModule,DigitalInput", ("DigitalInputCount", 32.As(Unit.Number)))
            .Article("AI4", "ElectronicModule,AnalogInput", ("AnalogInputCount", 4.As(Unit.Number)), ("AnalogInputResolution", 16.As(Unit.Bit)));
        var (device, rack) = Station("S7_300");
        Plug(rack, 4, "DI32");
        Plug(rack, 5, "AI4");

        var result = Calculate("S7_300", device, "Limits.AdressSpaceIn.Current");
        Assert.Equal(96, result.ValueWithUnit.AsUnit(Unit.Bit).AsDouble());
        Assert.True(result.IsCompleted);
    }

    /// <summary>
    /// IO system (ET 200MP): the module count leaves out power supply and interface module, and the
    /// maximum per rack comes from the interface module.
    /// </summary>
    [Fact]
    public void IoSystemModuleCountLeavesOutSupplyAndInterfaceModule()
    {
        _data.Article("PS", "PowerSupply").Article("IM", "Interfacemodule", ("MaxModuleCountPerRack", 30.As(Unit.Number)))
            .Article("DI", "DigitalInput");
        var (device, rack) = Station("ET200_MP");
        Plug(rack, 0, "PS");
        Plug(rack, 1, "IM");
        Plug(rack, 2, "DI");
        Plug(rack, 3, "DI");

        Assert.Equal(2, Calculate("ET200_MP", device, "Limits.ModuleCount.Current").ValueWithUnit.AsDouble());
        Assert.Equal(30, Calculate("ET200_MP", device, "Limits.ModuleCount.Max").ValueWithUnit.AsDouble());
    }

    /// <summary>Power distribution (SENTRON PAC): the weight is the rail plus every module plugged on it.</summary>
    [Fact]
    public void PowerDistributionWeightSumsRailAndModules()
    {
        _data.Article("PACRAIL", "", ("Weight", 200.As(Unit.Gram)))
            .Article("PAC", "", ("Weight", 350.As(Unit.Gram)))
            .Article("MOD", "", ("Weight", 50.As(Unit.Gram)));
        var (device, rack) = Station("SentronPac", "PACRAIL");
        Plug(rack, 0, "PAC");
        Plug(rack, 1, "MOD");

        var weight = Calculate("SentronPac", device, "Limits.Weight.Current");

        Assert.Equal(600, weight.ValueWithUnit.AsUnit(Unit.Gram).AsDouble(), 6);
    }

    /// <summary>IPC: the sketch width is read from the base article that the IPC type names; without one the data are missing.</summary>
    [Fact]
    public void IpcSketchWidthComesFromItsBaseArticle()
    {
        _data.Article("BoxIpc427E", "", ("BasicMlfb", ValueWithUnit.Create("6AG4141")))
            .Article("6AG4141", "", ("Width", 262.As(Unit.MilliMeter)));
        var project = _graph.CreateProject(_graph.CreateSolution("S"), "P");

        var width = Calculate("BoxIpc427E", _graph.CreateDevice(project, "IPC", "BoxIpc427E"), "Limits.Sketch.Width");
        Assert.Equal(262, width.ValueWithUnit.AsUnit(Unit.MilliMeter).AsDouble(), 6);

        Assert.False(Calculate("BoxIpc427D", _graph.CreateDevice(project, "IPC2", "BoxIpc427D"), "Limits.Sketch.Width").IsCompleted);
    }

    /// <summary>A device type the locator has no service for is refused.</summary>
    [Fact]
    public void UnknownDeviceTypeHasNoCalculationDetails()
    {
        Assert.Throws<CalculationServiceException>(() => _locator.GetCalculationDetailsService(new DeviceType("NoSuchType", new DeviceFamily("X")), _productService));
    }
}
