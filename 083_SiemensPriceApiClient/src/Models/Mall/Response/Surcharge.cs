/*
 * A surcharge amount with its currency, formatted text and a flag for whether prices may be shown.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class Surcharge
{
    public string Currency { get; set; } = string.Empty;

    public bool ShowPrices { get; set; }

    public string UiValue { get; set; } = string.Empty;

    public decimal Value { get; set; }
}
