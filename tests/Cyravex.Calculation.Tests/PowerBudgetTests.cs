using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>24 V and 48 V power budget of a configured station.</summary>
public class PowerBudgetTests
{
    /// <summary>
    /// An S7-1500 station fed over the CPU's 1L+ interface: the CPU (with its supply voltage connected)
    /// and the load supply it follows draw from the 1L segment, a plain signal module does not; without
    /// a stored maximum the worst case is 1.5 times the nominal current, which exceeds a 1 A supply.
    /// </summary>
    [Fact]
    public void Dc24VoltBudgetOfAStationSumsTheSuppliedModulesOfItsSegment()
    {
        var (productService, data) = ProductData.Create();
        data.Article("CPU", "Cpu", ("CurrentConsumtion", 0.6d.As(Unit.Ampere)))
            .Article("DI", "DigitalInput", ("CurrentConsumtion", 0.4d.As(Unit.Ampere)))
            .Article("PS1A", "PowerSupply", ("OutputCurrent", 1d.As(Unit.Ampere)));
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Station", "S7_1500");
        var rack = graph.CreateRack(device, "RAIL");
        var cpu = graph.CreateModule(graph.CreateSlot(rack, "1", 1), "CPU");
        cpu.SetProperty("SupplyVoltageConnected", "True");
        graph.CreateModule(graph.CreateSlot(rack, "2", 2), "DI");

        var service = new Dc24VoltCalculationService(productService);
        service.CreateAndGetNetworkInterface(graph, cpu, "Dc24Volt1L");

        Assert.Equal(0.6, service.GetCurrentConsumption(graph, device), 6);
        var worstCase = service.GetCurrentConsumptionMax(graph, device);
        Assert.Equal(0.9, worstCase, 6);
        Assert.False(service.IsOutputCurrentExceeded(new[] { worstCase }, "PS1A", out _));
        Assert.True(service.IsOutputCurrentExceeded(new[] { worstCase + 0.2 }, "PS1A", out var outputCurrent));
        Assert.Equal(1, outputCurrent.AsDouble());
    }

    /// <summary>A supply is a 48 V supply when 48 V lies within its output voltage range (bounds included).</summary>
    [Fact]
    public void Dc48VoltSupplyIsRecognisedByItsOutputVoltageRange()
    {
        var (productService, data) = ProductData.Create();
        data.Article("PS48", "PowerSupply", ("OutputVoltageMin", 48d.As(Unit.Volt)), ("OutputVoltageMax", 56d.As(Unit.Volt)))
            .Article("PS24", "PowerSupply", ("OutputVoltageMin", 24d.As(Unit.Volt)), ("OutputVoltageMax", 28d.As(Unit.Volt)))
            .Article("BAT48", "Battery", ("OutputVoltageMin", 40d.As(Unit.Volt)), ("OutputVoltageMax", 50d.As(Unit.Volt)));
        var service = new Dc48VoltCalculationService(productService);

        Assert.True(service.IsDc48VPowerSupply("PS48"));
        Assert.False(service.IsDc48VPowerSupply("PS24"));
        Assert.False(service.IsDc48VPowerSupply("BAT48"));
    }

    /// <summary>
    /// Power segments of a rack: each power supply opens a segment, a head module right behind a
    /// supply joins it, power modules belong to none, and modules before the first supply to none.
    /// </summary>
    [Fact]
    public void PowerSegmentsAreOpenedByTheSuppliesOfTheRack()
    {
        var (productService, data) = ProductData.Create();
        data.Article("PS", "PowerSupply").Article("IM", "Interfacemodule").Article("PM", "Powermodule").Article("DQ", "DigitalOutput");
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Station", "ET200_MP");
        var rack = graph.CreateRack(device, "RAIL");
        var modules = new[] { "DQ", "PS", "IM", "DQ", "PM", "PS", "DQ" }
            .Select((mlfb, i) => graph.CreateModule(graph.CreateSlot(rack, i.ToString(), i), mlfb)).ToList();

        var segments = new PowerSegmentAnalyzer(graph, productService).PowerSegments(device, "Interfacemodule", false).ToList();

        Assert.Equal(new[] { 1, 2 }, segments.Select(s => s.Index));
        Assert.Equal(new[] { modules[1], modules[2] }, segments[0].Supplies);
        Assert.Equal(new[] { modules[1], modules[2], modules[3] }, segments[0].Consumers);
        Assert.Equal(new[] { modules[5], modules[6] }, segments[1].Consumers);
    }
}
