using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Xunit;

namespace Cyravex.SelectionTool.Tests;

public class SelectionToolServicesTests
{
    public SelectionToolServicesTests()
    {
        FakeProductData.Install();
    }

    /// <summary>
    /// Selection assistant: the chosen options of the filter groups narrow the device types of the
    /// family, option by option within a category and category by category (AND).
    /// </summary>
    [Fact]
    public void DecisionGraphEvaluationFiltersDeviceTypesByTheChosenOptions()
    {
        FakeProductData.DeviceTypeIds.AddRange(new[] { "CPU_A", "CPU_B", "CPU_C" });
        FakeProductData.Properties["CPU_A"] = new() { ["Failsafe"] = "True", ["Interface"] = "PN" };
        FakeProductData.Properties["CPU_B"] = new() { ["Failsafe"] = "False", ["Interface"] = "PN" };
        FakeProductData.Properties["CPU_C"] = new() { ["Failsafe"] = "True", ["Interface"] = "DP" };

        var decisionGraph = new DecisionGraph(null);
        var family = new DeviceFamily("S7_1500");
        decisionGraph.Add(family);
        var group = new SelectionGroup("Filters", "Filter");
        decisionGraph.Add(family, group);
        var failsafe = new SelectionCategory("FailsafeCategory", "Single", "Failsafe");
        decisionGraph.Add(group, failsafe);
        decisionGraph.Add(failsafe, new BooleanOption("FailsafeOption", "Failsafe", "True") { Value = "True" });
        var networks = new SelectionCategory("InterfaceCategory", "Single", "Interface");
        decisionGraph.Add(group, networks);
        decisionGraph.Add(networks, new ListOption("InterfaceOption", "Interface", "PN") { Value = "PN" });

        var result = new DecisionGraphEvaluationService().GetFilteredIdentifiables(decisionGraph, System.Globalization.CultureInfo.InvariantCulture);

        Assert.Equal(new[] { "CPU_A" }, result);
    }

    /// <summary>
    /// Order list: items of the same article merge, the order multiplier raises the count, and
    /// the export quantity follows the article's order unit (packages for "PK").
    /// </summary>
    [Fact]
    public void OrderItemsOfOneArticleMergeAndExportInItsOrderUnit()
    {
        FakeProductData.Properties["6ES7 111"] = new();
        FakeProductData.Properties["6XV1 PK"] = new() { ["PriceQuantityUnit"] = "PK", ["PackagingUnit"] = "10" };
        OrderItem Item(string mlfb, int quantity) =>
            new() { Articles = new List<Article> { new Article(mlfb) { ProposedOrderQuantity = quantity } } };

        var merged = new OrderItemsService().IntegrateOrderItems(
            new List<OrderItem> { Item("6ES7 111", 1), Item("6XV1 PK", 25), Item("6ES7 111", 1) }, multiplier: 2);

        Assert.Equal(2, merged.Count);
        Assert.Equal(4, merged.Single(i => i.ArticleMlfb == "6ES7 111").ExportQuantity);
        Assert.Equal(5, merged.Single(i => i.ArticleMlfb == "6XV1 PK").ExportQuantity);
    }
}
