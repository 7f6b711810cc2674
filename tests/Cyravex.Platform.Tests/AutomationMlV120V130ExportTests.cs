/*
 * Exports small distributed IO station graphs in the V18 format and searches the resulting AML
 * text for expected element names. ExportAsync wires ProjectImportExportService with a mocked
 * product service, locale and accessory types. It runs the export with
 * ExportSelection.TiaPortalV18 and decodes the export stream as UTF-8. Each test only builds a
 * graph and checks names in the returned text.
 */
using System.Text;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.Shared.Units;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// AutomationML export in the V18 format (V130 converters) of distributed IO stations: an empty main rack with an
/// extension rack, and an interface module exported as IO-Device items.
/// </summary>
public class AutomationMlV120V130ExportTests
{
    [Fact]
    public async Task Et200AlWithExtensionRackAndEmptyMainRackIsExportedInTheV18Format()
    {
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("Plant"), "Line 1");
        var device = graph.CreateDevice(project, "Remote IO", "ET200_AL");
        // The main rack gets a single empty slot, while the only module goes into the extension
        // rack. The test expects names for both racks in the output.
        graph.CreateSlot(graph.CreateRack(device, "ET200AL-MAIN"), "1", 1);
        graph.CreateModule(graph.CreateSlot(graph.CreateRack(device, "ET200AL-EXT"), "1", 1), "ET200AL-DI");

        var document = await ExportAsync(graph);

        Assert.Contains("ET-Con_1", document);
        Assert.Contains("ET-Con_2", document);
    }

    [Fact]
    public async Task Et200AlInterfaceModuleIsExportedWithThePortsOfItsIoDeviceInterface()
    {
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("Plant"), "Line 1");
        var device = graph.CreateDevice(project, "Remote IO", "ET200_AL");
        // The head module uses InterfaceModuleMlfb, the only order number the mock reports as a
        // member of the Interfacemodule group.
        var headModule = graph.CreateModule(graph.CreateSlot(graph.CreateRack(device, "ET200AL-MAIN"), "1", 1), InterfaceModuleMlfb);
        // A Profinet interface with index 0 is attached to the head module through the graph. Two
        // ports numbered 1 and 2 are then added to that interface.
        var networkInterface = SolutionFactory.CreateNetworkInterface("PN-IO", "Profinet", 0);
        headModule.Add(networkInterface, graph);
        graph.AddPorts(networkInterface, new[]
        {
            SolutionFactory.CreatePort("Port_1", networkInterface, null, 1),
            SolutionFactory.CreatePort("Port_2", networkInterface, null, 2),
        });

        var document = await ExportAsync(graph);

        Assert.Contains("IO-Device_0", document);
        Assert.Contains("Port_1", document);
        Assert.Contains("Port_2", document);
    }

    private const string InterfaceModuleMlfb = "6ES7157-1AB00-0AB0";

    private static async Task<string> ExportAsync(ISolutionGraph graph)
    {
        // The V18 converters read every article property as a string; the catalogue knows none of these articles.
        var productServiceMock = new Mock<IProductService> { DefaultValue = DefaultValue.Empty };
        // This catch-all setup returns an empty string for every property. Moq prefers the most
        // recent matching setup, so the setup for UseUnpluggedArticlesForNetworking below
        // overrides it for that one name.
        productServiceMock.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>()))
            .Returns(ValueWithUnit.Create(string.Empty));
        // This property is answered with a boolean false instead of a string.
        productServiceMock.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), "UseUnpluggedArticlesForNetworking"))
            .Returns(ValueWithUnit.Create(false));
        productServiceMock.Setup(p => p.IsMemberOfArticleGroup(InterfaceModuleMlfb, "Interfacemodule")).Returns(true);
        var productService = productServiceMock.Object;
        var locale = Mock.Of<ILocaleAppComponent>();
        var accessoryTypes = Mock.Of<IAccessoryTypeService>();
        // Null is passed for the dependencies this test leaves unset.
        var services = new TstWebServiceWrapper(graph, productService, null, null, locale, accessoryTypes, null);
        var service = new ProjectImportExportService(
            new DeviceFactoryService(new List<IDeviceFactoryPlugin>(), services),
            productService,
            new FailsafeService(productService),
            accessoryTypes,
            Mock.Of<ITextAppComponent>(),
            new EquipmentIdentifierService(graph, productService),
            locale);

        // The test reads the result from ExportStream rather than from the file path.
        var exported = await service.ExportAsync(new AmlExportSettings
        {
            ExportFilePath = Path.Combine(Path.GetTempPath(), "Plant.aml"),
            Selection = ExportSelection.TiaPortalV18,
            SolutionGraph = graph,
        });
        using var document = new MemoryStream();
        // CopyTo copies from the current position, so the stream is rewound first; without this,
        // the copy would start wherever the export left the position.
        exported.ExportStream.Position = 0;
        exported.ExportStream.CopyTo(document);
        // The bytes are decoded as UTF-8 so the assertions can search element names as plain text.
        return Encoding.UTF8.GetString(document.ToArray());
    }
}
