/*
 * A priced line in a response. It carries list, customer and total prices, discounts and metal
 * surcharges; the Price members start as empty objects rather than null.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class LineItemPrice
{
    public List<Discount> Discounts { get; set; } = new();

    /// <summary>
    /// Echoes the LineId of the request product; the converter matches on it to recover the article
    /// number.
    /// </summary>
    public string LineItemId { get; set; } = string.Empty;

    public Price ListPrice { get; set; } = new();

    public Price CustomerPrice { get; set; } = new();

    public List<MetalSurcharge> MetalSurcharges { get; set; } = new();

    public Price LineItemTotal { get; set; } = new();

    public int Quantity { get; set; }

    public string Spa { get; set; } = string.Empty;

    public TotalDiscount? TotalDiscount { get; set; }

    public string UnitUiValue { get; set; } = string.Empty;

    public decimal Units { get; set; }

    public Surcharge? MetalSurchargeTotal { get; set; }
}
