/*
 * Posts a Mall pricing request as JSON to a fixed URL, with an API key header, through a named
 * HttpClient. It returns the raw response and leaves status checks and parsing to the caller.
 */
using System.Net.Http.Json;

using Siemens.PriceApi.Client.DependencyInjection;
using Siemens.UserInfo.Client.DependencyInjection;
using Siemens.PriceApi.Client.Models.Mall.Request;

namespace Siemens.PriceApi.Client.Services;

public interface IPriceRequestService
{
    Task<HttpResponseMessage> SendPriceRequest(MallProductPricingRequest pricingRequest);
}

public class PriceRequestService : IPriceRequestService
{
    private readonly HttpClient _httpClient;
    private readonly UrlWithApiKey _url;

    public PriceRequestService(IHttpClientFactory httpClientFactory, UrlWithApiKey url)
    {
        _httpClient = httpClientFactory.CreateClient(nameof(PriceRequestService));
        // 20000 ms, or 20 s. A slower response ends in a TaskCanceledException from HttpClient.
        _httpClient.Timeout = TimeSpan.FromMilliseconds(StandardTimeout);
        _url = url;
    }

    private int StandardTimeout => 20000;

    public Task<HttpResponseMessage> SendPriceRequest(MallProductPricingRequest pricingRequest)
    {
        var jsonContent = JsonContent.Create(pricingRequest);
        jsonContent.Headers.Add("X-Api-Key", _url.ApiKey);

        return _httpClient.PostAsync(_url.Url, jsonContent);
    }
}
