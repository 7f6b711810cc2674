using Cyravex.Annotations;

namespace Cyravex.TstCloud.Business.Pricing
{
  /// <summary>
  /// Price line for one product number; the nullable prices and on-request flags together say
  /// whether a number is available.
  /// </summary>
  [PublicAPI]
  public class ProductPrice
  {
    /// <summary>
    /// True if the product and price was found in pricing service
    /// </summary>
    public bool Found { get; set; }

    /// <summary>
    /// Empty string if price is on request
    /// </summary>
    public string Currency { get; set; } = string.Empty;

    /// <summary>
    /// Not set if price is on request
    /// </summary>
    public decimal? ListPrice { get; set; }

    /// <summary>
    /// Not set if price is on request
    /// </summary>
    public decimal? CustomerPrice { get; set; }

    /// <summary>
    /// True if price can't be determined
    /// </summary>
    public bool PriceOnRequest { get; set; }

    /// <summary>
    /// True if price can't be determined
    /// </summary>
    public bool CustomerPriceOnRequest { get; set; }

    /// <summary>
    /// MLFB was removed from pricing
    /// </summary>
    public string Mlfb { get; set; } = string.Empty;

    /// <summary>
    /// Calculated,MTR
    /// </summary>
    public int Quantity { get; set; }

    /// <summary>
    /// Distance
    /// </summary>
    public decimal Units { get; set; }

    /// <summary>
    /// Meter, e.g. kvt
    /// </summary>
    public string UnitUiValue { get; set; } = string.Empty;
  }
}
