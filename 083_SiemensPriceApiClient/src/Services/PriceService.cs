/*
 * Fetches prices for a list of article/quantity pairs. The request is converted to the Mall
 * format, posted, checked for success, read as JSON and converted back. A missing webSsoId throws,
 * but failures inside the fetch are logged. In their place each requested line gets a placeholder
 * entry, and the entry's flags depend on the kind of failure.
 */
using Cyravex.Logging;

using System.Net;
using System.Net.Http.Json;

using Siemens.PriceApi.Client.Models;
using Siemens.PriceApi.Client.Models.Mall.Request;
using Siemens.PriceApi.Client.Models.Mall.Response;

namespace Siemens.PriceApi.Client.Services;

public interface IPriceService
{
    Task<ClientProductPricingResponse> FetchProductPricesAsync(ClientProductPricingRequest clientProductPricingRequest,
        string? webSsoId, string? companyAccountNumber, string language, string specialPriceAgreement,
        bool clearPrices = true, string? currency = null);
}

public class PriceService : IPriceService
{
    private readonly IPriceRequestService _priceRequestService;
    private readonly IProductPricingConverter _productPricingConverter;

    public PriceService(IPriceRequestService priceRequestService, IProductPricingConverter productPricingConverter)
    {
        _priceRequestService = priceRequestService;
        _productPricingConverter = productPricingConverter;
    }

    public async Task<ClientProductPricingResponse> FetchProductPricesAsync(
        ClientProductPricingRequest clientProductPricingRequest, string? webSsoId, string? companyAccountNumber,
        string language, string specialPriceAgreement, bool clearPrices = true, string? currency = null)
    {
        // This check runs before the try block, so the ArgumentException reaches the caller
        // instead of becoming a placeholder result.
        if (webSsoId == null)
        {
            throw new ArgumentException("could not find webSsoId");
        }

        // Stays null on any failure except a 500, and a null result makes the final return build
        // the on-request fallback.
        ClientProductPricingResponse? result = null;
        try
        {
            var (mallProductPricingResponse, request) = await SendRequest<MallProductPricingResponse>(
                clientProductPricingRequest, webSsoId,
                companyAccountNumber, language, currency, specialPriceAgreement);
            result = _productPricingConverter.MallToClient(mallProductPricingResponse, request, clearPrices);
        }
        catch (HttpRequestException hre)
        {
            GLog.Error(this, hre, "ProductPricing request failed: " + Environment.NewLine + hre);

            // A 500 yields one entry per requested line, with Found false and both on-request
            // flags false. Other status codes fall through to the fallback below.
            if (hre.StatusCode == HttpStatusCode.InternalServerError)
            {
                result = new ClientProductPricingResponse
                {
                    Prices = clientProductPricingRequest.Quantities.Select(kvp => new ProductPrice
                    {
                        NeedsRequestForListPrice = false,
                        NeedsRequestForCustomerPrice = false,
                        Found = false,
                        Quantity = kvp.Quantity,
                        Mlfb = kvp.Mlfb
                    }).ToList()
                };
            }
        }
        catch (Exception exception)
        {
            GLog.Error(this, exception, "ProductPricing request failed: " + Environment.NewLine + exception);
        }

        // Fallback for every other failure: one entry per requested line, with Found false, both
        // on-request flags true and no prices. For example, a 503 for [("A", 2), ("B", 5)] gives
        // two such entries, with quantities 2 and 5.
        return result ?? new ClientProductPricingResponse
        {
            Prices = clientProductPricingRequest.Quantities.Select(kvp => new ProductPrice
                {
                    NeedsRequestForListPrice = true,
                    NeedsRequestForCustomerPrice = true,
                    Found = false,
                    Quantity = kvp.Quantity,
                    Mlfb = kvp.Mlfb,
                    Currency = string.Empty,
                    ListPrice = null,
                    CustomerPrice = null
                })
                .ToList()
        };
    }

    /// <summary>
    /// Returns the Mall request alongside the body, because MallToClient needs its generated line
    /// ids to map the results back to article numbers.
    /// </summary>
    private async Task<(T, MallProductPricingRequest)> SendRequest<T>(
        ClientProductPricingRequest clientProductPricingRequest, string? webSsoId, string? companyAccountNumber,
        string language, string? currency, string specialPriceAgreement)
    {
        var request = _productPricingConverter.ClientToMall(clientProductPricingRequest, webSsoId!,
            companyAccountNumber!, language, currency, specialPriceAgreement);
        var response = await _priceRequestService.SendPriceRequest(request).ConfigureAwait(false);
        // Throws HttpRequestException, with StatusCode set, for any non-2xx status; the 500 branch
        // above tests that StatusCode.
        response.EnsureSuccessStatusCode();

        var mallPricingResponse = await response.Content.ReadFromJsonAsync<T>().ConfigureAwait(false);

        return (mallPricingResponse!, request);
    }
}
