/*
 * Result of a price lookup, with one ProductPrice per line; the list starts empty.
 */
using System.Runtime.Serialization;

namespace Siemens.PriceApi.Client.Models;

[DataContract]
public class ClientProductPricingResponse
{
    [DataMember(Name = "prices")] public virtual List<ProductPrice> Prices { get; set; } = new();
}
