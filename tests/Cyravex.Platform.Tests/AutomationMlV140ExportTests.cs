/*
 * Exports station graphs with the V140 converters for the V19 and V20 selections and checks the
 * AML text. The scenarios are a motor management device with two modules of one kind, a station
 * with an empty main rack, a two-rack switch with an unplugged accessory, and a CPU with a board
 * behind an empty slot. CreateGraph supplies the solution and project, and AddModuleSlot hangs
 * slots off a module. ExportAsync mocks the catalogue, runs the export and returns the text.
 * Occurrences counts matches where a name must appear exactly once.
 */
using System.Globalization;
using System.Text;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.Shared.Units;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// AutomationML export (V140 converters) of stations: a
/// motor management device with two modules of the same kind, a distributed IO station whose main rack is empty, a multi-rack
/// switch with an unplugged accessory, and a CPU whose signal board sits behind an empty slot.
/// </summary>
public class AutomationMlV140ExportTests
{
    [Fact]
    public async Task MotorManagementDeviceWithTwoModulesOfTheSameKindIsExportedWithBoth()
    {
        var graph = CreateGraph(out var project);
        var device = graph.CreateDevice(project, "Motor feeder", "SimocodeMCP");
        var rack = graph.CreateRack(device, "MCP-RACK");
        // Two different modules go into slots 1 and 2, and both are expected in the output.
        graph.CreateModule(graph.CreateSlot(rack, "1", 1), "DM-A");
        graph.CreateModule(graph.CreateSlot(rack, "2", 2), "DM-B");

        var document = await ExportAsync(graph, ExportSelection.TiaPortalV20);

        Assert.Contains("DM-A_100", document);
        Assert.Contains("DM-B_100", document);
    }

    [Fact]
    public async Task Et200AlWithExtensionRackAndEmptyMainRackIsExported()
    {
        var graph = CreateGraph(out var project);
        var device = graph.CreateDevice(project, "Remote IO", "ET200_AL");
        // The main rack keeps one empty slot, and the module sits in the extension rack.
        graph.CreateSlot(graph.CreateRack(device, "AL-MAIN"), "1", 1);
        graph.CreateModule(graph.CreateSlot(graph.CreateRack(device, "AL-EXT"), "1", 1), "AL-DI");

        var document = await ExportAsync(graph, ExportSelection.TiaPortalV19);

        Assert.Contains("ET-Con_1", document);
        Assert.Contains("ET-Con_2", document);
    }

    [Fact]
    public async Task UnpluggedAccessoryOfASwitchWithTwoRacksIsExportedOnce()
    {
        var graph = CreateGraph(out var project);
        var device = graph.CreateDevice(project, "Switch", "ScalanceX300");
        // The racks get no slots, and the accessory is attached to the device itself rather than
        // to a rack. The count checks that it is exported exactly once and not once per rack.
        graph.CreateRack(device, "SW-RACK-1");
        graph.CreateRack(device, "SW-RACK-2");
        device.Add(SolutionFactory.CreateAccessory("SW-ACCESSORY"), graph);

        var document = await ExportAsync(graph, ExportSelection.TiaPortalV19);

        Assert.Equal(1, Occurrences(document, "Name=\"SW-ACCESSORY\""));
    }

    [Fact]
    public async Task SignalBoardBehindAnEmptyCpuSlotIsExported()
    {
        var graph = CreateGraph(out var project);
        var device = graph.CreateDevice(project, "Controller", "S7_1200");
        var cpu = graph.CreateModule(graph.CreateSlot(graph.CreateRack(device, "CPU-RACK"), "1", 1), "CPU-1");
        // Slot SB1 stays empty, and the board is plugged into SB2 behind it.
        AddModuleSlot(graph, cpu, "SB1");
        graph.CreateModule(AddModuleSlot(graph, cpu, "SB2"), "BOARD-1");

        var document = await ExportAsync(graph, ExportSelection.TiaPortalV19);

        // The name is matched without its closing quote, so a suffix after the order number still
        // passes.
        Assert.Contains("Name=\"BOARD-1", document);
    }

    private static Slot AddModuleSlot(SolutionGraph graph, Module module, string name)
    {
        // The slot is added to the graph as an edge whose source and target are both the module.
        // The slot therefore hangs off the module, and the caller may plug a module into it with
        // CreateModule.
        var slot = SolutionFactory.CreateSlot(name);
        graph.AddEdge(slot);
        slot.Source = module;
        slot.Target = module;
        return slot;
    }

    /// <summary>
    /// Supplies a new graph holding one solution with one project, and returns that project through
    /// the out parameter.
    /// </summary>
    private static SolutionGraph CreateGraph(out Project project)
    {
        var graph = new SolutionGraph();
        project = graph.CreateProject(graph.CreateSolution("Plant"), "Line 1");
        return graph;
    }

    private static int Occurrences(string text, string value)
    {
        var count = 0;
        // Counts non-overlapping ordinal matches by resuming the search after each match's end.
        // For example, "aa" occurs twice in "aaaa".
        for (var i = text.IndexOf(value, StringComparison.Ordinal); i >= 0; i = text.IndexOf(value, i + value.Length, StringComparison.Ordinal))
        {
            count++;
        }

        return count;
    }

    private static async Task<string> ExportAsync(ISolutionGraph graph, ExportSelection selection, IDictionary<string, string>? groups = null)
    {
        var catalogue = new Mock<IProductService> { DefaultValue = DefaultValue.Empty };
        // Every article property comes back as a null string value.
        catalogue.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>()))
            .Returns(ValueWithUnit.CreateNull(Unit.String));
        // Text lookups return the id itself, so a looked-up text equals its id.
        catalogue.Setup(p => p.GetIdText(It.IsAny<string>(), It.IsAny<CultureInfo>(), It.IsAny<bool>()))
            .Returns((string id, CultureInfo _, bool _) => id);
        // An article is in a group only when the groups dictionary maps that order number to
        // exactly that group name. None of these tests pass groups, so every membership check
        // answers false.
        catalogue.Setup(p => p.IsMemberOfArticleGroup(It.IsAny<string>(), It.IsAny<string>()))
            .Returns((string mlfb, string group) => groups != null && groups.TryGetValue(mlfb, out var g) && g == group);
        var productService = catalogue.Object;
        var locale = Mock.Of<ILocaleAppComponent>();
        var accessoryTypes = Mock.Of<IAccessoryTypeService>();
        var services = new TstWebServiceWrapper(graph, productService, null, null, locale, accessoryTypes, null);
        var service = new ProjectImportExportService(
            new DeviceFactoryService(new List<IDeviceFactoryPlugin>(), services),
            productService,
            new FailsafeService(productService),
            accessoryTypes,
            Mock.Of<ITextAppComponent>(),
            new EquipmentIdentifierService(graph, productService),
            locale);

        var exported = await service.ExportAsync(new AmlExportSettings
        {
            ExportFilePath = Path.Combine(Path.GetTempPath(), "Plant.aml"),
            Selection = selection,
            SolutionGraph = graph,
        });
        using var document = new MemoryStream();
        exported.ExportStream.Position = 0;
        exported.ExportStream.CopyTo(document);
        return Encoding.UTF8.GetString(document.ToArray());
    }
}
