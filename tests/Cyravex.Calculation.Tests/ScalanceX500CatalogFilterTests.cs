using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Filters.Catalog;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>The SCALANCE X500 catalog filter on the switch's own folder.</summary>
public class ScalanceX500CatalogFilterTests
{
    /// <summary>
    /// A modular, L3-capable switch outside the network cable group and without a 24 V DC supply: its
    /// folder loses the accessories folder (and, as for every non-XR524 switch, the item at position 1).
    /// </summary>
    [Fact]
    public void ModularL3SwitchWithoutDc24VoltHidesTheAccessoriesFolder()
    {
        var (productService, data) = ProductData.Create();
        data.Article("X500-SWITCH", "L3", ("IsModular", ValueWithUnit.Create(true)), ("ConformalCoating", ValueWithUnit.Create(false)));
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Switch", "ScalanceX500");
        graph.CreateRack(device, "X500-SWITCH").RackType = "Central";
        var parent = new CatalogItem("ScalanceX500", "SCALANCE X500", null, "Folder", null);
        var items = new[]
        {
            new CatalogItem("Switches", "Switches", null, "Folder", parent),
            new CatalogItem("SfpPlus", "SFP+", null, "Folder", parent),
            new CatalogItem("Accessories_Folder", "Accessories", null, "Folder", parent),
            new CatalogItem("MediaModulesElectric", "Media modules", null, "Folder", parent),
        };

        var filtered = CatalogFiltersFactory.GetCatalogFilter("ScalanceX500", parent, productService)
            .GetFilterItems(null, device, graph, parent, items, productService);

        Assert.Equal(new[] { "Switches", "MediaModulesElectric" }, filtered.Select(i => i.Id));
    }
}
