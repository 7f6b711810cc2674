/*
 * Client-facing price for one line, and the element type of ClientProductPricingResponse.Prices.
 * The prices are nullable, so a hidden or missing price can be null while the on-request flags
 * mark the case.
 */
using System.Runtime.Serialization;

namespace Siemens.PriceApi.Client.Models;

[DataContract]
public class ProductPrice
{
    [DataMember(Name = "found")]
    public bool Found { get; set; }

    [DataMember(Name = "listPrice")]
    public decimal? ListPrice { get; set; }

    [DataMember(Name = "customerPrice")]
    public decimal? CustomerPrice { get; set; }

    /// <summary>
    /// Serialized as "priceOnRequest". The converter sets it to the inverse of the list price's
    /// ShowPrice flag.
    /// </summary>
    [DataMember(Name = "priceOnRequest")]
    public bool NeedsRequestForListPrice { get; set; }

    [DataMember(Name = "customerPriceOnRequest")]
    public bool NeedsRequestForCustomerPrice { get; set; }

    [DataMember(Name = "quantity")]
    public int Quantity { get; set; }

    [DataMember(Name = "currency")]
    public string Currency { get; set; } = string.Empty;

    [DataMember(Name = "mlfb")]
    public string Mlfb { get; set; } = string.Empty;

    [DataMember(Name = "units")]
    public decimal Units { get; set; }

    [DataMember(Name = "unitUiValue")]
    public string UnitUiValue { get; set; } = string.Empty;
}
