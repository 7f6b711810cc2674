/*
 * An amount with its currency, formatted text and a flag for whether it may be shown.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class Price
{
    public string Currency { get; set; } = string.Empty;

    public bool ShowPrice { get; set; }

    public string UiValue { get; set; } = string.Empty;

    public decimal Value { get; set; }
}
