/*
 * Three tests over HW Config export and import, each on a freshly built SolutionGraph. The first
 * and third install a catalogue mock in the Locator before the code under test runs, so each test
 * depends on its own mock being the installed one. The export test checks the graph after writing,
 * not the written file. The connection test feeds ConnectNetwork hand-set station properties. The
 * ET 200MP test feeds ImportDevice a module entry that the catalogue can only resolve after the
 * entry's id is shortened.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// HW Config export and import: an export must leave the
/// user's configuration as it was, an imported station may lack its subnet mask or DP address, and an ET 200MP module
/// known only by its shortened GSD id is still placed.
/// </summary>
public class HwConfigExportImportTests
{
    /// <summary>
    /// The catalogue mock reports this article as an "Interfacemodule" member, and the export test
    /// asserts that the module still carries it after the export.
    /// </summary>
    private const string ReplacedInterfaceModule = "6ES7153-2AR04-0XA0";

    [Fact]
    public void Et200MExportLeavesTheInterfaceModuleArticleNumberUnchanged()
    {
        // With DefaultValue.Empty, every catalogue call the test does not set up returns an empty
        // or default value instead of a nested mock.
        var catalogue = new Mock<IProductService> { DefaultValue = DefaultValue.Empty };
        // Only this exact article and group pair answers true; any other pair falls back to the
        // empty default, false.
        catalogue.Setup(p => p.IsMemberOfArticleGroup(ReplacedInterfaceModule, "Interfacemodule")).Returns(true);
        // The same mock is placed in the Locator, so code that resolves IProductService from there
        // sees the same answers as the constructor argument.
        Locator.Install(new Dictionary<Type, object> { [typeof(IProductService)] = catalogue.Object });
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("Plant"), "Plant");
        var device = new Device("Remote IO", "ET200_M");
        ProjectHelper.AddDevice(graph, project, device);
        var rack = graph.CreateRack(device, "6ES7390-1AB60-0AA0");
        // The rack gets one slot, named "2" at position 2, which the next line finds by name to
        // plug the module.
        rack.Add([SolutionFactory.CreateSlot("2", 2)], graph);
        var module = graph.CreateModule(rack.GetSlot(graph, slot => slot.Name == "2"), ReplacedInterfaceModule);

        // The export's return value is discarded: only the state of the graph afterwards is
        // checked.
        new HwConfigExportService(graph, catalogue.Object).Export(Path.Combine(Path.GetTempPath(), "plant.cfg"), device, string.Empty);

        Assert.Equal(ReplacedInterfaceModule, module.Mlfb);
    }

    [Fact]
    public void ImportedStationsWithoutSubnetMaskOrDpAddressAreConnected()
    {
        var graph = new SolutionGraph();
        var module = new Module("6ES7315-2EH14-0AB0");
        graph.AddNode(module);
        var profinet = SolutionFactory.CreateNetworkInterface("PN", "Profinet", 0);
        var profibus = SolutionFactory.CreateNetworkInterface("DP", "Profibus", 1);
        graph.AddNode(profinet);
        graph.AddNode(profibus);
        // The associations link both interfaces to the module, which is what ConnectNetwork is
        // given to search from.
        graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(module, profinet));
        graph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(module, profibus));

        var ethernetStation = new HwConfigImportDevice("6ES7315-2EH14-0AB0", "PLC");
        ethernetStation.Properties["IPADDRESS"] = "C0A80A01";
        ethernetStation.ConnectNetwork(module, graph);
        Assert.Equal("192.168.10.1", profinet.Address);

        var profibusStation = new HwConfigImportDevice("6ES7315-2EH14-0AB0", "PLC");
        // A DP subsystem is named but no DP address is given, so the PROFIBUS interface ends up
        // with a null address rather than the call failing.
        profibusStation.Properties["SUBSYSTEM"] = "DPSUBSYSTEM 1";
        profibusStation.ConnectNetwork(module, graph);
        Assert.Null(profibus.Address);
    }

    [Fact]
    public void Et200MpModuleFoundOnTheRetryWithoutItsSuffixIsPlaced()
    {
        const string digitalInput = "6ES7521-1BL00-0AB0";
        var catalogue = new Mock<IProductService> { DefaultValue = DefaultValue.Empty };
        // The catalogue knows the GSD id only without its " MSI" suffix.
        catalogue.Setup(p => p.GetMlfbByGsdId("ET200_MP", "DI 32x24VDC HF")).Returns(digitalInput);
        catalogue.Setup(p => p.IdIsArticle(digitalInput)).Returns(true);
        catalogue.Setup(p => p.GetArticleGroupNames(digitalInput)).Returns(["DigitalInput"]);
        catalogue.Setup(p => p.GetNetworkInterfacesWithNetworkPorts(It.IsAny<string>()))
            .Returns(() => new Dictionary<NetworkInterface, IEnumerable<Port>>());
        Locator.Install(new Dictionary<Type, object> { [typeof(IProductService)] = catalogue.Object });
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("Plant"), "Plant");
        var station = new HwConfigImportDevice("IM 155-5 DP ST", "Remote IO");
        var entry = new HwConfigImportModule();
        entry.Properties["SLOT"] = "2";
        // The id is wrapped in angle brackets and carries the " MSI" suffix. The mock answers only
        // for "DI 32x24VDC HF", so the module is found only if the lookup is retried without the
        // suffix.
        entry.Properties["MLFB"] = "<DI 32x24VDC HF MSI>";
        station.AddModule(entry);

        var device = HwConfigEt200MpImportHelper.ImportDevice(station, graph, catalogue.Object, project,
            new Dictionary<string, object> { ["ConnectionTechnology"] = "PushIn" }, out var wrongConfigured, out _);

        Assert.Empty(wrongConfigured);
        var placed = Assert.Single(device.GetArticlesPluggedInRacks<Module>(graph));
        // Exactly one module is plugged, with the catalogue's article in slot "2" as the entry's
        // SLOT property asked.
        Assert.Equal((digitalInput, "2"), (placed.Mlfb, placed.GetSlotIncoming(graph).Name));
    }
}
