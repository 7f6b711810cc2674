/*
 * Each test drives the pricing or customer-support service against its own LocalCloud, whose
 * handler picks an answer by request path. The tests then check two things: the requests the
 * listener recorded, and what the service returned. Because every test builds a fresh listener,
 * cloud.Requests holds only that test's traffic.
 */
using System.Globalization;
using System.Text.Json;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Platform.Siemens.Mall;
using Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport;
using Moq;
using Siemens.PriceApi.Client.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyravex.Platform.Tests;

/// <summary>
/// Jobs that talk to the cloud: pricing an order list and sending a support mail, each against the local listener.
/// </summary>
public class CloudJobTests
{
    [Fact]
    public async Task AnOrderListIsPricedByTheCloud()
    {
        // Only the pricing path gets a price list, wrapped in DataContent by LocalCloud.Json; any
        // other path gets 404. The second article is marked not found, with null prices and an
        // empty unit.
        using var cloud = new LocalCloud(request => request.Path.EndsWith("/Api/Pricing", StringComparison.Ordinal)
            ? LocalCloud.Json(new
            {
                Prices = new[]
                {
                    new { Mlfb = "6ES7511-1AK02-0AB0", Found = true, Currency = "EUR", ListPrice = (decimal?)1200.50m, CustomerPrice = (decimal?)1000m, Quantity = 1, Units = 1m, UnitUiValue = "PCE" },
                    new { Mlfb = "6ES7131-6BF01-0BA0", Found = false, Currency = "EUR", ListPrice = (decimal?)null, CustomerPrice = (decimal?)null, Quantity = 1, Units = 1m, UnitUiValue = "" },
                },
            })
            : (404, null, null));
        var appSettings = new Mock<IAppSettings>();
        appSettings.SetupGet(settings => settings.SapAccountId).Returns("4711");
        appSettings.SetupGet(settings => settings.SpecialPriceAgreement).Returns("SPA-1");
        // The mocked settings supply the account id and the special price agreement. The
        // assertions below expect both values in the request body.
        var pricing = new TstSimplePricingService(cloud.HttpService, cloud.UrlService, appSettings.Object);

        // The first article is listed twice. The body check below expects one entry per article
        // with the quantities summed: 1 + 1 = 2.
        var response = await pricing.FetchProductPricesAsync(new ClientProductPricingRequest
        {
            Quantities = [("6ES7511-1AK02-0AB0", 1), ("6ES7131-6BF01-0BA0", 1), ("6ES7511-1AK02-0AB0", 1)],
        });

        // Assert.Single also proves that the whole list went out in exactly one HTTP call.
        var body = JsonDocument.Parse(Assert.Single(cloud.Requests).Text).RootElement;
        Assert.Equal("4711", body.GetProperty("sapAccountId").GetString());
        Assert.Equal("SPA-1", body.GetProperty("specialPriceAgreement").GetString());
        // ToDictionary makes the check independent of article order. It would throw on a repeated
        // key, so it also confirms that the duplicate article was merged.
        var articles = body.GetProperty("articles").EnumerateArray().ToDictionary(a => a.GetProperty("key").GetString(), a => a.GetProperty("value").GetInt32());
        Assert.Equal(2, articles["6ES7511-1AK02-0AB0"]);
        Assert.Equal(1, articles["6ES7131-6BF01-0BA0"]);

        // Found separates the two answers. Only the article the handler marked as found should
        // carry prices and a unit.
        var cpu = Assert.Single(response.Prices, price => price.Found);
        Assert.Equal(1200.50m, cpu.ListPrice);
        Assert.Equal(1000m, cpu.CustomerPrice);
        Assert.Equal("PCE", cpu.UnitUiValue);
        // An article that was not found keeps a null list price rather than zero.
        Assert.Null(Assert.Single(response.Prices, price => !price.Found).ListPrice);
    }

    [Fact]
    public async Task APriceAnswerWithoutPricesGivesAnEmptyResponse()
    {
        // DataContent carries Prices as null. The service is expected to return an empty
        // collection, not a null one, so callers can enumerate it.
        using var cloud = new LocalCloud(_ => LocalCloud.Json(new { Prices = (object)null }));
        var pricing = new TstSimplePricingService(cloud.HttpService, cloud.UrlService, Mock.Of<IAppSettings>());

        var response = await pricing.FetchProductPricesAsync(new ClientProductPricingRequest { Quantities = [("6ES7511-1AK02-0AB0", 1)] });

        Assert.Empty(response.Prices);
    }

    [Fact]
    public void ASupportMailCarriesTheTextAndTheConfiguration()
    {
        // Only the SendMail path answers 200, and with no body. Any other path gets 404.
        using var cloud = new LocalCloud(request => (request.Path.EndsWith("/Api/CustomerSupport/SendMail", StringComparison.Ordinal) ? 200 : 404, null, null));
        var (service, statistics) = CreateSupportService(cloud, CreateGraph());

        // SendEmail reports success as a bool after the 200 answer.
        Assert.True(service.SendEmail("The CPU does not fit."));

        var body = JsonDocument.Parse(Assert.Single(cloud.Requests).Text).RootElement;
        Assert.Equal("The CPU does not fit.", body.GetProperty("content").GetString());
        // The graph travels as a serialized XML string. Reading it back with a fresh serializer
        // and finding PLC_1 shows that the whole graph was sent, not just its name.
        var serializer = new TiaFileSerializerFactory().Construct();
        serializer.Deserialize(XElement.Parse(body.GetProperty("solutionGraphAsString").GetString()!));
        Assert.Equal("PLC_1", Assert.Single(serializer.SolutionGraph.GetDevices()).Name);
        // Statistics are recorded once, with the en-US culture that CreateSupportService fixes on
        // the locale mock, and their data must carry a SolutionGraph entry.
        statistics.Verify(s => s.RecordAsync(Cyravex.Business.GlobalConstants.StatisticsEventIds.CustomerSupportClicks,
            It.Is<Dictionary<string, string>>(d => d.ContainsKey("SolutionGraph")), "en-US", null), Times.Once);
    }

    [Fact]
    public void ASupportMailThatTheCloudRefusesIsReportedAsNotSent()
    {
        // Every request, including SendMail, gets status 500 with no body.
        using var cloud = new LocalCloud(_ => (500, null, null));
        var (service, _) = CreateSupportService(cloud, CreateGraph());

        // A refused mail shows up as false, not as an exception.
        Assert.False(service.SendEmail("Hello"));
    }

    /// <summary>
    /// One TiaFileSerializerFactory instance is shared by the service and its serialization
    /// service. The locale is pinned to en-US, which the statistics verification relies on.
    /// </summary>
    private static (CustomerSupportService, Mock<IStatisticsService>) CreateSupportService(LocalCloud cloud, ISolutionGraph graph)
    {
        var statistics = new Mock<IStatisticsService>();
        var locale = new Mock<ILocaleAppComponent>();
        locale.SetupGet(l => l.CurrentCulture).Returns(CultureInfo.GetCultureInfo("en-US"));
        var tiaFiles = new TiaFileSerializerFactory();
        var service = new CustomerSupportService(Mock.Of<ICommercialService>(), graph, cloud.HttpService, cloud.UrlService, tiaFiles,
            new CustomerSupportSerializationService(tiaFiles, statistics.Object, locale.Object));
        return (service, statistics);
    }

    /// <summary>
    /// Builds the smallest graph that holds a device: a solution, a project, device PLC_1, one rack
    /// and slot "1". It is internal so other test classes can reuse it.
    /// </summary>
    internal static ISolutionGraph CreateGraph()
    {
        var graph = SolutionFactory.CreateGraph();
        graph.Add(SolutionFactory.CreateSolution("Plant"));
        var project = graph.CreateProject(graph.GetSolution(), "Line 1");
        var device = graph.CreateDevice(project, "PLC_1", "S7_1500");
        var rack = graph.CreateRack(device, "6ES7590-1AB60-0AA0");
        graph.CreateSlot(rack, "1", 1);
        return graph;
    }
}
