/*
 * Price request content: an optional special price agreement, an account id and article/quantity
 * pairs.
 */
namespace Siemens.PriceApi.Client.Models;

public class ProductPriceRequestContent
{
    public string? SpecialPriceAgreement { get; set; }

    public string SapAccountId { get; set; } = null!;

    public KeyValuePair<string, int>[] Articles { get; set; } = null!;
}
