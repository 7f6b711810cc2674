using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.Plugin.ArticlePrices;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The order list of a solution that the test builds: its ordered articles and quantities from the order list service
/// and their prices from the shop as the plug-ins' price service hands them on. (The export manager works on the order
/// list's view model, which needs the WPF runtime, so its export does not run here.)
/// </summary>
public class OrderListTests
{
    private const string Cpu1511 = "6ES7511-1AK02-0AB0";

    [Fact]
    public async Task OrderListOfASolutionIsGatheredAndPriced()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var project = graph.GetProjects(graph.GetSolution()).First();
        var device = SolutionFactory.CreateDevice("PLC_1", "S7_1500");
        device.IsOrder = true;
        ProjectHelper.AddDevice(graph, project, device);
        foreach (var _ in Enumerable.Range(0, 2))
        {
            var cpu = SolutionFactory.CreateModule(Cpu1511);
            cpu.IsOrder = true;
            device.Add(cpu, graph);
        }

        var product = new Mock<IProductService>();
        product.Setup(p => p.IsIdUsable(It.IsAny<string>())).Returns(true);
        product.Setup(p => p.GetDeviceTypeIdsForArticle(It.IsAny<string>(), It.IsAny<EditionsFilterMode>())).Returns(new[] { "S7_1500" });
        product.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>())).Returns(ValueWithUnit.CreateNull(Unit.String));

        var shopPrice = new CommercialData(Cpu1511, "EUR", "CPU 1511-1 PN", 1000, 1);
        var commercial = new Mock<ICommercialService>();
        commercial.Setup(c => c.IsSignedInToMall()).Returns(true);
        commercial.Setup(c => c.IsMember()).Returns(true);
        commercial.Setup(c => c.GetCommercialData(It.IsAny<IEnumerable<string>>())).Returns(new[] { shopPrice });
        commercial.Setup(c => c.GetCommercialDataAsync(It.IsAny<IEnumerable<string>>())).ReturnsAsync(new[] { shopPrice });

        // The plug-ins' price service reads the shop price of the article.
        // A queue that takes no more requests makes the service start a batching queue of its own.
        var pluginPrices = new PluginPriceService(commercial.Object, Mock.Of<IPriceRequestQueue>());
        var pluginPrice = await pluginPrices.GetPriceInformation(Cpu1511);
        Assert.Equal(1000, pluginPrice.Price);
        Assert.Equal("EUR", pluginPrice.Currency);

        // The order list service gathers the ordered articles of the solution: one order number, ordered twice.
        var orderListService = new OrderListService(product.Object,
            Mock.Of<IManufacturerInfoService>(service => service.GetManufacturerInfo(It.IsAny<Article>()) == ManufacturerInfo.SiemensAg), graph,
            Mock.Of<IDriveTrainService>(), Mock.Of<IEquipmentIdentifierService>());
        var ordered = Assert.Single(orderListService.GetOrderedMlfbs());
        Assert.Equal(Cpu1511, ordered.OrderNumber);
        Assert.Equal(2, orderListService.GetOrderCount(ordered));
        Assert.Equal(2, orderListService.GetConfiguredCount(ordered));

        // Priced: the order list item's total from the plug-in price.
        var item = new OrderListItem(ordered, orderListService.GetOrderCount(ordered), orderListService.GetConfiguredCount(ordered))
        {
            Currency = pluginPrice.Currency,
            SingleUnitPrice = pluginPrice.Price
        };
        Assert.Equal(2000, item.SingleUnitPrice * item.OrderQuantity);
    }

    /// <summary>A shop answer that lists an order number twice still ends the price request (without a price).</summary>
    [Fact]
    public async Task PriceRequestEndsWhenTheShopListsAnOrderNumberTwice()
    {
        var shopPrice = new CommercialData(Cpu1511, "EUR", "CPU 1511-1 PN", 1000, 1);
        var commercial = new Mock<ICommercialService>();
        commercial.Setup(c => c.IsSignedInToMall()).Returns(true);
        commercial.Setup(c => c.GetCommercialDataAsync(It.IsAny<IEnumerable<string>>())).ReturnsAsync(new[] { shopPrice, shopPrice });

        var request = new PluginPriceService(commercial.Object, Mock.Of<IPriceRequestQueue>()).GetPriceInformation(Cpu1511);

        Assert.Same(request, await Task.WhenAny(request, Task.Delay(TimeSpan.FromSeconds(10))));
        Assert.False((await request).PriceDateReceived);
    }
}
