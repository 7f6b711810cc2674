/*
 * The summed discount on a line, with label, formatted text, visibility flag and amount.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class TotalDiscount
{
    public string DiscountTypeLabel { get; set; } = string.Empty;

    public string DiscountUiValue { get; set; } = string.Empty;

    public bool ShowDiscount { get; set; }

    public decimal Value { get; set; }
}
