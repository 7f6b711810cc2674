/*
 * Maps between the client and Mall pricing shapes. ClientToMall tags each requested line with a
 * fresh GUID line id. MallToClient looks up each returned or missing line by that id in the same
 * request to recover its article number, and it emits missing lines first and priced lines after
 * them.
 */
using Siemens.PriceApi.Client.Models;
using Siemens.PriceApi.Client.Models.Mall.Request;
using Siemens.PriceApi.Client.Models.Mall.Response;

namespace Siemens.PriceApi.Client.Services;

public class ProductPricingConverter : IProductPricingConverter
{
    public MallProductPricingRequest ClientToMall(ClientProductPricingRequest clientProductPricingRequest, string webSsoId,
        string companyAccountNumber, string language, string? currency, string specialPriceAgreement)
    {
        var request = new MallProductPricingRequest
        {
            Currency = currency,
            Products = new List<MallProduct>(),
            WebSsoId = webSsoId,
            CompanyAccountNumber = companyAccountNumber,
            Language = language
        };

        // Builds one product per pair, in order. Duplicate article numbers become separate lines
        // with distinct ids, and an empty list yields no products.
        foreach (var pair in clientProductPricingRequest.Quantities)
        {
            var article = pair.Mlfb;
            var quantity = pair.Quantity;

            // Every product carries the same special price agreement.
            var apiProduct = new MallProduct
            {
                LineId = Guid.NewGuid().ToString(),
                Article = article,
                Quantity = quantity,
                Spa = specialPriceAgreement
            };
            request.Products.Add(apiProduct);
        }

        return request;
    }

    public ClientProductPricingResponse MallToClient(
        MallProductPricingResponse mallProductPricingResponse, MallProductPricingRequest request,
        bool clearPrices = true)
    {
        var productPricingResponse = new ClientProductPricingResponse();
        // The call order sets the output order: missing lines come before priced ones. For a
        // request A, B, C with B missing, the result is B, A, C.
        AddMissingLineItems(mallProductPricingResponse, request, productPricingResponse);
        AddLineItemPrices(mallProductPricingResponse, request, clearPrices, productPricingResponse);

        return productPricingResponse;
    }

    private static void AddLineItemPrices(MallProductPricingResponse mallProductPricingResponse, MallProductPricingRequest request, bool clearPrices,
        ClientProductPricingResponse productPricingResponse)
    {
        foreach (var lineItemPrice in mallProductPricingResponse.LineItemPrices)
        {
            // A line id that is not in the request leaves the article number empty. The lookup
            // scans the whole product list once for each item.
            var product = request.Products.FirstOrDefault(r => r.LineId == lineItemPrice.LineItemId);
            // Currency comes from the list price, and quantity comes from the response line rather
            // than the request.
            var price = new ProductPrice
            {
                Currency = lineItemPrice.ListPrice.Currency ?? string.Empty,
                Mlfb = product?.Article ?? string.Empty,
                ListPrice = lineItemPrice.ListPrice.Value,
                CustomerPrice = lineItemPrice.CustomerPrice.Value,
                NeedsRequestForListPrice = !lineItemPrice.ListPrice.ShowPrice,
                NeedsRequestForCustomerPrice = !lineItemPrice.CustomerPrice.ShowPrice,
                Quantity = lineItemPrice.Quantity,
                UnitUiValue = lineItemPrice.UnitUiValue,
                Units = lineItemPrice.Units,
                Found = true
            };

            // With clearPrices, a price whose ShowPrice is false is set to null. Without it, the
            // value stays and only the on-request flag marks it. For example, a list price of 12.5
            // with ShowPrice false gives null and true when cleared, or 12.5 and true when not.
            if (clearPrices)
            {
                if (!lineItemPrice.ListPrice.ShowPrice)
                {
                    price.ListPrice = null;
                }

                if (!lineItemPrice.CustomerPrice.ShowPrice)
                {
                    price.CustomerPrice = null;
                }
            }

            productPricingResponse.Prices.Add(price);
        }
    }

    private static void AddMissingLineItems(MallProductPricingResponse mallProductPricingResponse, MallProductPricingRequest request,
        ClientProductPricingResponse productPricingResponse)
    {
        foreach (var missingLineItem in mallProductPricingResponse.MissingLineItems)
        {
            var product = request.Products.FirstOrDefault(r => r.LineId == missingLineItem.LineItemId);

            // Missing lines keep the default quantity 0, an empty currency and null prices, with
            // Found false and both on-request flags false.
            var price = new ProductPrice
            {
                Mlfb = product?.Article ?? string.Empty,
                NeedsRequestForListPrice = false,
                NeedsRequestForCustomerPrice = false,
                Found = false
            };

            productPricingResponse.Prices.Add(price);
        }
    }
}
