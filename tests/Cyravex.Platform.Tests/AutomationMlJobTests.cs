using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.SelectionTool.Platform.Product;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// AutomationML exchange of a solution: ProjectImportExportService writes the solution as an AML document (048's model,
/// V140 converters) and reads the document back into a new solution graph.
/// </summary>
public class AutomationMlJobTests
{
    /// <summary>
    /// A device described by its GSD file travels there and back with its type identifiers; a device whose type the
    /// export does not know stays out of the document instead of breaking it.
    /// </summary>
    [Fact]
    public async Task ASolutionIsExportedAndImportedBack()
    {
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("Plant"), "Line 1");
        var drive = graph.CreateDevice(project, "Drive1", "OtherDevice");
        drive.SetProperty("AutomationMlGsdDeviceTypeIdentifier", "GSD:GSDML-V2.3-VENDOR-DRIVE.XML/DAP/1");
        drive.SetProperty("AutomationMlGsdRackTypeIdentifier", "GSD:GSDML-V2.3-VENDOR-DRIVE.XML/R/1");
        graph.CreateDevice(project, "Pump1", "NoAmlType");

        var productService = Mock.Of<IProductService>();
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
            Selection = ExportSelection.TiaPortalV19,
            SolutionGraph = graph,
        });
        using var document = new MemoryStream();
        exported.ExportStream.Position = 0;
        exported.ExportStream.CopyTo(document);
        document.Position = 0;

        var imported = (await service.ImportAsync(document)).ImportGraph;

        var device = Assert.Single(imported.GetDevices());
        Assert.Equal(("Drive1", "OtherDevice"), (device.Name, device.DeviceTypeId));
        Assert.Equal("GSD:GSDML-V2.3-VENDOR-DRIVE.XML/DAP/1", device.GetProperty("AutomationMlGsdDeviceTypeIdentifier"));
        Assert.Equal("GSD:GSDML-V2.3-VENDOR-DRIVE.XML/R/1", device.GetProperty("AutomationMlGsdRackTypeIdentifier"));
        Assert.Contains(imported.GetIdentifiables<Project>(), p => p.Name == "Line 1");
        // The export works on a copy: the solution it was given keeps both devices.
        Assert.Equal(2, graph.GetDevices().Count());
    }
}
