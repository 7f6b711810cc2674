/*
 * Tests the catalog filters that decide which catalog items a device is offered. Each test builds
 * a small solution graph (solution, project, device, and sometimes a rack with slots) and a folder
 * of catalog items, then asks a factory for the filter that matches the device type string.
 * AccessoryCatalogFilterFactory returns a filter that drops items. CatalogFiltersFactory returns a
 * slot filter whose items can also come back disabled, with a text id giving the reason. Product
 * data comes either from the ProductData fixture or from a DispatchProxy over
 * CatalogFilterTests.FilterProductData.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;
using Cyravex.SelectionTool.Business.Filters.Catalog;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>Catalog filter faults: the CompactRTU accessory catalog, the ET200MP basic IM check and an XC300 without rack.</summary>
public class DeviceCatalogFilterTests
{
    /// <summary>
    /// Builds an article item whose id and text are both the order number, placed under the given
    /// parent folder.
    /// </summary>
    private static CatalogItem Article(string mlfb, CatalogItem parent) => new(mlfb, mlfb, "Module", "Article", parent);

    /// <summary>A CompactRTU keeps its ordinary accessories and folders; only the antenna cable folder of another RTU goes.</summary>
    [Fact]
    public void CompactRtuAccessoriesKeepEverythingButTheForeignAntennaCableFolder()
    {
        // The fixture's data builder is discarded because this test adds no article data.
        var (productService, _) = ProductData.Create();
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Rtu", "CompactRtu");
        var folder = new CatalogItem("Accessories", "Accessories", null, "Folder", null);
        var items = new[]
        {
            Article("6NH3112-0AA00-0XX0", folder),
            new CatalogItem("Cables", "Cables", null, "Folder", folder),
            new CatalogItem("AntennasCableForRTU3031CAndRTU3041C", "Antenna", null, "Folder", folder),
        };

        // The filter is chosen from the device's type string "CompactRtu". The expected sequence
        // shows that input order is kept and only the folder with the antenna-cable id is removed.
        var filtered = AccessoryCatalogFilterFactory.GetCatalogFilter(productService, graph, device).GetFilteredItems(folder, items);

        Assert.Equal(new[] { "6NH3112-0AA00-0XX0", "Cables" }, filtered.Select(i => i.Id));
    }

    /// <summary>With a basic IM plugged, only an article marked not-for-basic-IM is greyed; an ordinary one stays enabled.</summary>
    [Fact]
    public void Et200MpWithBasicImGreysOnlyArticlesNotForBasicIm()
    {
        var (productService, data) = ProductData.Create();
        // Both signal-module articles get these same properties, so they differ only in their
        // group string. Any difference in the result must therefore come from the
        // NotForBasicInterfaceModule group.
        var standard = new[] { ("IsFailsafe", ValueWithUnit.Create(false)), ("SiplusExtremeRail", ValueWithUnit.Create(false)),
            ("TemperatureMinHorizontalInstallation", 0d.As(Unit.Number)), ("TemperatureMaxHorizontalInstallation", 60d.As(Unit.Number)) };
        // IM-BASIC gets the ImBasic and Interfacemodule group names, SM-NOTBASIC gets
        // NotForBasicInterfaceModule, and SM-PLAIN gets none.
        data.Article("IM-BASIC", "ImBasic,Interfacemodule").Article("SM-PLAIN", "", standard).Article("SM-NOTBASIC", "NotForBasicInterfaceModule", standard);
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Station", "ET200_MP");
        device.SetProperty("TemperatureMin", 0);
        device.SetProperty("TemperatureMax", 60);
        // Slots 0 and 1 stay empty, the basic IM goes into slot 2, and slot 3 is the free slot
        // being filtered. The filter therefore has to find the IM in another slot of the rack.
        var rack = graph.CreateRack(device, "RAIL");
        graph.CreateSlot(rack, "0", 0);
        graph.CreateSlot(rack, "1", 1);
        graph.CreateModule(graph.CreateSlot(rack, "2", 2), "IM-BASIC");
        var slot = graph.CreateSlot(rack, "3", 3);
        var folder = new CatalogItem("Signalmodules", "Signal modules", null, "Folder", null);
        var items = new[] { Article("SM-PLAIN", folder), Article("SM-NOTBASIC", folder) };

        // ToList materialises the result so the assertions can index the items.
        var filtered = CatalogFiltersFactory.GetCatalogFilter("ET200_MP", folder, productService)
            .GetFilterItems(slot, device, graph, folder, items, productService).ToList();

        // Both articles stay in the result: the rule disables an article rather than removing it.
        Assert.Equal(new[] { "SM-PLAIN", "SM-NOTBASIC" }, filtered.Select(i => i.Id));
        Assert.True(filtered[0].IsEnabled);
        Assert.False(filtered[1].IsEnabled);
        Assert.Equal("CatalogDisabled.ET200_MP.NotForBasicIm", filtered[1].IsEnabledTextId);
    }

    /// <summary>An XC300 switch without its rack yet: the accessory folder loads, keeping its articles.</summary>
    [Fact]
    public void ScalanceXc300AccessoriesLoadForADeviceWithoutRack()
    {
        // DispatchProxy.Create builds an IProductService whose every call is routed to
        // FilterProductData's Invoke.
        var productService = System.Reflection.DispatchProxy.Create<IProductService, CatalogFilterTests.FilterProductData>();
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Switch", "ScalanceXC300");
        var folder = new CatalogItem("Accessories_Folder", "Accessories", null, "Folder", null);
        var items = new[] { new CatalogItem("ACC", "ACC", "Module", "Article", folder) };

        // The slot is null and the device has no rack. The test expects the filter to return the
        // article without throwing.
        var filtered = CatalogFiltersFactory.GetCatalogFilter("ScalanceXC300", folder, productService)
            .GetFilterItems(null, device, graph, folder, items, productService);

        Assert.Equal(new[] { "ACC" }, filtered.Select(i => i.Id));
    }
}
