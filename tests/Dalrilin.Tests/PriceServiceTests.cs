/*
 * Runs the pricing client against a one-request HTTP server started inside the test.
 * WithPriceServer picks a free port and serves a single pricing request: it checks the API key
 * header and answers article by article. It then builds the client through dependency injection
 * with that server's URL and key, and returns whatever the test's callback got back. The two tests
 * cover a normal answer with one known and one unknown article, and a server error.
 */
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Siemens.PriceApi.Client.DependencyInjection;
using Siemens.PriceApi.Client.Models;
using Siemens.PriceApi.Client.Models.Mall.Request;
using Siemens.PriceApi.Client.Models.Mall.Response;
using Siemens.PriceApi.Client.Services;
using Siemens.UserInfo.Client.DependencyInjection;
using Xunit;

namespace Dalrilin.Tests;

/// <summary>
/// The price service is pointed through its URL setting at a small price service on 127.0.0.1:
/// it prices the articles it knows (100 EUR each, customer price hidden) and reports the others missing.
/// </summary>
public class PriceServiceTests
{
    private static async Task<T> WithPriceServer<T>(HttpStatusCode status, Func<IPriceService, Task<T>> run)
    {
        // Binding to port 0 makes the system pick a free port. The listener is stopped at once so
        // HttpListener can take the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/prices/");
        listener.Start();
        // Serves exactly one request in the background, then the task ends.
        var serving = Task.Run(async () =>
        {
            var context = await listener.GetContextAsync();
            var request = await System.Text.Json.JsonSerializer.DeserializeAsync<MallProductPricingRequest>(context.Request.InputStream, System.Text.Json.JsonSerializerOptions.Web);
            // A key other than "key" gets 401. With the right key, the status given by the test is
            // used while the body is still written.
            context.Response.StatusCode = context.Request.Headers["X-Api-Key"] == "key" ? (int)status : 401;
            var answer = new MallProductPricingResponse();
            foreach (var product in request!.Products)
            {
                // UNKNOWN becomes a missing line item. Every other article gets 100 list and 90
                // customer per unit, with the customer price marked as hidden.
                if (product.Article == "UNKNOWN")
                    answer.MissingLineItems.Add(new MissingLineItem { LineItemId = product.LineId! });
                else
                    answer.LineItemPrices.Add(new LineItemPrice
                    {
                        LineItemId = product.LineId!, Quantity = product.Quantity,
                        ListPrice = new Price { Currency = "EUR", ShowPrice = true, Value = 100 * product.Quantity },
                        CustomerPrice = new Price { Currency = "EUR", ShowPrice = false, Value = 90 * product.Quantity }
                    });
            }

            await JsonContent.Create(answer).CopyToAsync(context.Response.OutputStream);
            context.Response.Close();
        });

        // Uses the same URL and key as the listener, so the client reaches it and passes the key
        // check.
        var services = new ServiceCollection().AddHttpClient().AddPricingApi(new UrlWithApiKey($"http://127.0.0.1:{port}/prices/", "key"));
        using var provider = services.BuildServiceProvider();
        var result = await run(provider.GetRequiredService<IPriceService>());
        // The server task is awaited after the client call, so an exception on the server side
        // also fails the test.
        await serving;
        return result;
    }

    /// <summary>
    /// Two line items: ART-0001 with quantity 2 and UNKNOWN with quantity 1.
    /// </summary>
    private static readonly ClientProductPricingRequest Request = new() { Quantities = [("ART-0001", 2), ("UNKNOWN", 1)] };

    [Fact]
    public async Task Prices_come_back_per_article_from_the_price_service()
    {
        var response = await WithPriceServer(HttpStatusCode.OK,
            service => service.FetchProductPricesAsync(Request, "sso-user", "4711", "en", "SPA1"));

        var found = Assert.Single(response.Prices, p => p.Found);
        // 2 units at 100 each give a list price of 200 EUR.
        Assert.Equal(("ART-0001", 2, 200m, "EUR"), (found.Mlfb, found.Quantity, found.ListPrice!.Value, found.Currency));
        // A price the shop hides is cleared and flagged as on request.
        Assert.Null(found.CustomerPrice);
        Assert.True(found.NeedsRequestForCustomerPrice);
        Assert.Equal("UNKNOWN", Assert.Single(response.Prices, p => !p.Found).Mlfb);
    }

    [Fact]
    public async Task Server_error_marks_every_article_not_found()
    {
        var response = await WithPriceServer(HttpStatusCode.InternalServerError,
            service => service.FetchProductPricesAsync(Request, "sso-user", "4711", "en", "SPA1"));

        Assert.Equal(["ART-0001", "UNKNOWN"], response.Prices.Select(p => p.Mlfb));
        // On a 500 response, both articles still come back in request order. Neither is found, and
        // neither is flagged for a list price request.
        Assert.All(response.Prices, p => Assert.False(p.Found || p.NeedsRequestForListPrice));
    }
}
