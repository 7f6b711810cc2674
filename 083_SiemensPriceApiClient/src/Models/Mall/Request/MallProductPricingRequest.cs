/*
 * Request body for the pricing endpoint: user and account context, language, an optional currency
 * and the product lines.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Request;

public class MallProductPricingRequest
{
    public string? CompanyAccountNumber { get; set; }

    public string? Currency { get; set; }

    public string? Language { get; set; }

    public List<MallProduct> Products { get; set; } = new();

    public string? WebSsoId { get; set; }
}
