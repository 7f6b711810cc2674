/*
 * One metal surcharge on a priced line. The surcharge amount is nullable, while percent and weight
 * arrive as strings rather than numbers.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class MetalSurcharge
{
    public string CalculationMethod { get; set; } = string.Empty;

    public Surcharge? Surcharge { get; set; }

    public string MetalCode { get; set; } = string.Empty;

    public string MetalCodeLabel { get; set; } = string.Empty;

    public string MetalDayListingLabel { get; set; } = string.Empty;

    public string Percent { get; set; } = string.Empty;

    public string Weight { get; set; } = string.Empty;

    public string WeightUnit { get; set; } = string.Empty;
}
