/*
 * One discount on a priced line, with its type, display label, formatted text, visibility flag and
 * amount.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class Discount
{
    public string DiscountType { get; set; } = string.Empty;

    public string DiscountTypeLabel { get; set; } = string.Empty;

    public string DiscountUiValue { get; set; } = string.Empty;

    public bool ShowDiscount { get; set; }

    public decimal Value { get; set; }
}
