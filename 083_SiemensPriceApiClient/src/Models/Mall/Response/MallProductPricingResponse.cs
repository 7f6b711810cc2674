/*
 * Response body: priced lines, plus the lines the service could not price, both keyed by line id.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class MallProductPricingResponse
{
    public List<LineItemPrice> LineItemPrices { get; set; } = new();

    public List<MissingLineItem> MissingLineItems { get; set; } = new();
}
