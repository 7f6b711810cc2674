using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>
/// Limits of a device as its calculation service reports them: the value read from the catalogue, and a
/// missing catalogue value (the product service answers a null value of the property's unit) flagged.
/// </summary>
public class DeviceLimitsTests
{
    private readonly ProductData _data;
    private readonly IProductService _productService;
    private readonly SolutionGraph _graph = new();
    private readonly CalculationServiceLocator _locator = new(null, null, null, null);

    public DeviceLimitsTests() => (_productService, _data) = ProductData.Create();

    private (Device Device, Rack Rack) Station(string deviceType, string rackMlfb = "RAIL")
    {
        var device = _graph.CreateDevice(_graph.CreateProject(_graph.CreateSolution("S"), "P"), "Station", deviceType);
        return (device, _graph.CreateRack(device, rackMlfb));
    }

    private Module Plug(Rack rack, int position, string mlfb) => _graph.CreateModule(_graph.CreateSlot(rack, position.ToString(), position), mlfb);

    private ICalculationDetailsService Service(string deviceType) =>
        _locator.GetCalculationDetailsService(new DeviceType(deviceType, new DeviceFamily("Family")), _productService);

    private static ValueWithUnit NoAmpere => ValueWithUnit.CreateNull(Unit.Ampere);

    private static ValueWithUnit NoBit => ValueWithUnit.CreateNull(Unit.Bit);

    private static CalculationResult Current(DataRow row) => (CalculationResult)row["Limits.LoadGroupTable.Current"];

    /// <summary>S7-1500: the maximum load power is the maximum sum current of the plugged power module.</summary>
    [Fact]
    public void S71500LoadPowerMaxIsThePowerModulesMaximumSumCurrent()
    {
        _data.Article("CPU", "Cpu").Article("PM", "Powermodule", ("MaxSumCurrent", 10d.As(Unit.Ampere)), ("AdressSpaceOutput", 32.As(Unit.Bit)));
        var (device, rack) = Station("S7_1500");
        Plug(rack, 1, "CPU");
        Plug(rack, 2, "PM");

        var max = Service("S7_1500").CalculateAsResult("Limits.LoadPower.Max", device, _graph);

        Assert.True(max.IsCompleted);
        Assert.Equal(10, max.ValueWithUnit.AsUnit(Unit.Ampere).AsDouble(), 6);
    }

    /// <summary>The weight details flag a plugged module whose catalogue weight is missing, and only that one.</summary>
    [Fact]
    public void WeightDetailsFlagAModuleWithoutCatalogueWeight()
    {
        _data.Article("IM", "Interfacemodule", ("Weight", 120.As(Unit.Gram))).Article("DI", "DigitalInput", ("Weight", ValueWithUnit.CreateNull(Unit.Gram)));
        var (device, rack) = Station("ET200_CLEAN");
        Plug(rack, 1, "IM");
        Plug(rack, 2, "DI");

        var rows = Service("ET200_CLEAN").CalculateDetails("Limits.Weight", device, _graph).Rows;

        Assert.Equal(2, rows.Count);
        Assert.True(((CalculationResult)rows[0][2]).IsCompleted);
        Assert.Equal(CalculationStatus.Incomplete, ((CalculationResult)rows[1][2]).Status);
    }

    /// <summary>
    /// ET 200M: a module without a catalogue backplane bus consumption marks the current sum incomplete and
    /// adds nothing; the other modules are still summed.
    /// </summary>
    [Fact]
    public void Et200MBackplaneBusCurrentIsIncompleteForAModuleWithoutConsumption()
    {
        _data.Article("IM", "Interfacemodule").Article("DI", "DigitalInput", ("CurrentConsumptionBackplaneBus", 0.05d.As(Unit.Ampere)))
            .Article("DQ", "DigitalOutput", ("CurrentConsumptionBackplaneBus", NoAmpere));
        var (device, rack) = Station("ET200_M");
        Plug(rack, 1, "IM");
        Plug(rack, 2, "DI");
        Plug(rack, 3, "DQ");

        var current = Service("ET200_M").CalculateAsResult("Limits.BackplaneBusCurrent.Current", device, _graph);

        Assert.Equal(CalculationStatus.Incomplete, current.Status);
        Assert.Equal(0.05, current.ValueWithUnit.AsUnit(Unit.Ampere).AsDouble(), 6);
    }

    /// <summary>ET special module (Y-Link): the sketch height is the height of the plugged modules, not the rack width.</summary>
    [Fact]
    public void EtSpecialModuleSketchHeightIsTheModuleHeight()
    {
        _data.Article("RAIL", "", ("Width", 160.As(Unit.MilliMeter))).Article("YLINK", "", ("Height", 125.As(Unit.MilliMeter)));
        var (device, rack) = Station("Y_LINK");
        Plug(rack, 1, "YLINK");
        var service = _locator.GetCalculationService("Y_LINK", _productService);

        Assert.Equal(125, service.CalculateValueWithUnit("Limits.Sketch.Height", device, _graph).AsUnit(Unit.MilliMeter).AsDouble(), 6);
        Assert.Equal(160, service.CalculateValueWithUnit("Limits.Sketch.Width", device, _graph).AsUnit(Unit.MilliMeter).AsDouble(), 6);
    }

    /// <summary>
    /// ET 200SP: in the load group rows a relay module without catalogue relay current and a module with
    /// neither a terminal nor a catalogue current show no current instead of 0 A, and the load group current
    /// is incomplete; the interface module without a catalogue maximum module count is flagged.
    /// </summary>
    [Fact]
    public void Et200SpLoadGroupRowsLeaveModulesWithoutCurrentEmpty()
    {
        _data.Article("IM", "Interfacemodule", ("MaxModuleCount", ValueWithUnit.CreateNull(Unit.Number)))
            .Article("BU", "BaseUnit", ("Einspeisung", ValueWithUnit.Create("Mit")), ("MaxSumCurrent", 10d.As(Unit.Ampere)))
            .Article("DI", "ElectronicModule,DigitalInput", ("CurrentConsumtion", NoAmpere), ("MaxSumCurrent", NoAmpere))
            .Article("DQR", "ElectronicModule,DigitalOutputRelay", ("RelayCurrentConsumption", NoAmpere), ("MaxSumCurrent", NoAmpere))
            .Article("DQ", "ElectronicModule,DigitalOutput", ("CurrentConsumtion", 0.5d.As(Unit.Ampere)), ("MaxSumCurrent", NoAmpere));
        var (device, rack) = Station("ET200_SP");
        Plug(rack, 1, "IM");
        _graph.CreateAccessory(Plug(rack, 2, "DI"), "BU");
        Plug(rack, 3, "DQR");
        Plug(rack, 4, "DQ");
        var service = new CalculationServiceEt200Sp(_productService, null, null, new DefaultFeatures());

        var rows = service.CalculateDetails("Limits.LoadGroupCurrent", device, _graph).Rows.Cast<DataRow>().ToList();

        Assert.Equal(3, rows.Count);
        Assert.True(Current(rows[0]).ValueWithUnit.IsNull);
        Assert.True(Current(rows[1]).ValueWithUnit.IsNull);
        Assert.Equal(0.5, Current(rows[2]).ValueWithUnit.AsDouble(), 6);
        Assert.Equal(CalculationStatus.Incomplete, service.CalculateAsResult("Limits.LoadGroupCurrent", device, _graph).Status);
        Assert.Equal(CalculationStatus.Incomplete, service.CalculateAsResult("Limits.ModuleCount.Max", device, _graph).Status);
    }

    /// <summary>
    /// ET 200eco/BL: the load group rows leave a module without catalogue current empty instead of showing 0 A,
    /// and the load group current is incomplete.
    /// </summary>
    [Fact]
    public void Et200BlLoadGroupRowsLeaveModulesWithoutCurrentEmpty()
    {
        _data.Article("IM", "Interfacemodule").Article("DI", "DigitalInput", ("CurrentConsumtion", NoAmpere), ("MaxSumCurrent", NoAmpere))
            .Article("DQR", "DigitalOutput,DigitalOutputRelay", ("RelayCurrentConsumption", NoAmpere));
        var (device, rack) = Station("ET200_BL");
        Plug(rack, 1, "IM");
        Plug(rack, 2, "DI");
        Plug(rack, 3, "DQR");
        var service = Service("ET200_BL");

        var rows = service.CalculateDetails("Limits.LoadGroupCurrent", device, _graph).Rows.Cast<DataRow>().ToList();

        Assert.Equal(2, rows.Count);
        Assert.All(rows, row => Assert.True(Current(row).ValueWithUnit.IsNull));
        Assert.Equal(CalculationStatus.Incomplete, service.CalculateAsResult("Limits.LoadGroupCurrent", device, _graph).Status);
    }

    /// <summary>
    /// ET 200SP HA: a load group holding a module without any catalogue current is incomplete, the rows of
    /// that module and of a relay module without relay current show no current, and the interface module
    /// without a catalogue maximum module count is flagged.
    /// </summary>
    [Fact]
    public void Et200SpHaLoadGroupWithoutModuleCurrentIsIncomplete()
    {
        _data.Article("IM", "Interfacemodule", ("MaxModuleCount", ValueWithUnit.CreateNull(Unit.Number)))
            .Article("BU", "BaseUnit", ("Einspeisung", ValueWithUnit.Create("Mit")))
            .Article("DI", "ElectronicModule,DigitalInput", ("CurrentConsumtion", NoAmpere), ("MaxSumCurrent", NoAmpere))
            .Article("DQR", "ElectronicModule,DigitalOutputRelay", ("RelayCurrentConsumption", NoAmpere));
        var (device, rack) = Station("ET200_SP_HA");
        Plug(rack, 1, "IM");
        _graph.CreateAccessory(Plug(rack, 2, "DI"), "BU");
        Plug(rack, 3, "DQR");
        var service = Service("ET200_SP_HA");

        Assert.Equal(CalculationStatus.Incomplete, service.CalculateAsResult("Limits.LoadGroupCurrent", device, _graph).Status);
        var rows = service.CalculateDetails("Limits.LoadGroupCurrent", device, _graph).Rows.Cast<DataRow>().ToList();
        Assert.Equal(2, rows.Count);
        Assert.All(rows, row => Assert.True(Current(row).ValueWithUnit.IsNull));
        Assert.Equal(CalculationStatus.Incomplete, service.CalculateAsResult("Limits.ModuleCount.Max", device, _graph).Status);
    }

    /// <summary>ET 200S: the load group row of a motor starter without catalogue current consumption is flagged.</summary>
    [Fact]
    public void Et200SMotorStarterWithoutCurrentConsumptionIsFlagged()
    {
        _data.Article("PM", "Powermodule").Article("MS", "MotorStarter", ("CurrentConsumtion", NoAmpere));
        var (device, rack) = Station("ET200_S");
        Plug(rack, 1, "PM");
        Plug(rack, 2, "MS");

        var row = Service("ET200_S").CalculateDetails("Limits.LoadGroupCurrent", device, _graph).Rows.Cast<DataRow>()
            .Single(r => ((CalculationResult)r[0]).ValueWithUnit.AsString() == "MS");

        Assert.Equal(CalculationStatus.Incomplete, Current(row).Status);
    }

    /// <summary>
    /// ET 200S: a digital output module without a catalogue output address space counts its channels, packed
    /// or not, like the input side does.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Et200SOutputAddressSpaceCountsTheChannelsOfAnOutputModule(bool packed)
    {
        _data.Article("DI", "ElectronicModule,DigitalInput", ("DigitalInputCount", 16.As(Unit.Number)), ("AdressSpaceInput", NoBit))
            .Article("DQ", "ElectronicModule,DigitalOutput", ("DigitalOutputCount", 16.As(Unit.Number)), ("AdressSpaceOutput", NoBit));
        var (device, rack) = Station("ET200_S");
        device.SetProperty("AdressSpacePack", packed.ToString());
        Plug(rack, 1, "DI");
        Plug(rack, 2, "DQ");
        var service = Service("ET200_S");

        var input = service.CalculateAsResult("Limits.AdressSpaceIn.Current", device, _graph).ValueWithUnit.AsUnit(Unit.Bit).AsDouble();
        var output = service.CalculateAsResult("Limits.AdressSpaceOut.Current", device, _graph).ValueWithUnit.AsUnit(Unit.Bit).AsDouble();

        Assert.Equal(16, input, 6);
        Assert.Equal(input, output, 6);
    }

    /// <summary>
    /// ET 200SP: modules without a catalogue address space count their digital channels (16 in, 32 out); an
    /// output module without any channel count adds nothing.
    /// </summary>
    [Fact]
    public void Et200SpAddressSpaceCountsTheDigitalChannelsOfItsModules()
    {
        _data.Article("IM", "Interfacemodule")
            .Article("DI", "ElectronicModule,DigitalInput", ("DigitalInputCount", 16.As(Unit.Number)))
            .Article("DQ", "ElectronicModule,DigitalOutput", ("DigitalOutputCount", 32.As(Unit.Number)))
            .Article("DQX", "ElectronicModule,DigitalOutput");
        foreach (var mlfb in new[] { "IM", "DI", "DQ", "DQX" })
            _data.Article(mlfb, "", ("AdressSpace", NoBit), ("AdressSpaceInput", NoBit), ("AdressSpaceOutput", NoBit),
                ("AnalogInputResolution", NoBit), ("AnalogOutputResolution", NoBit), ("AnalogResolution", NoBit));
        var (device, rack) = Station("ET200_SP");
        Plug(rack, 1, "IM");
        Plug(rack, 2, "DI");
        Plug(rack, 3, "DQ");
        Plug(rack, 4, "DQX");
        var service = new CalculationServiceEt200Sp(_productService, null, null, new DefaultFeatures());

        Assert.Equal(16, service.CalculateAsResult("Limits.AdressSpaceIn.Current", device, _graph).ValueWithUnit.AsUnit(Unit.Bit).AsDouble(), 6);
        Assert.Equal(32, service.CalculateAsResult("Limits.AdressSpaceOut.Current", device, _graph).ValueWithUnit.AsUnit(Unit.Bit).AsDouble(), 6);
    }

    /// <summary>Every feature in its default mode.</summary>
    private sealed class DefaultFeatures : IFeatureService
    {
        public event EventHandler<FeatureContextEventArgs> FeatureContextChanged { add { } remove { } }

        public FeatureMode GetMode(Feature feature) => feature.GetDefaultMode();

        public void Clear() { }

        public Task RefreshAsync() => Task.CompletedTask;

        public void Dispose() { }
    }
}
