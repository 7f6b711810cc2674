using System.Runtime.Serialization;
using Cyravex.Annotations;

namespace Cyravex.TstCloud.Business.Pricing
{
  /// <summary>
  /// A response containing all requested prices as a list
  /// </summary>
  [PublicAPI]
  [DataContract]
  public class ClientProductPricingResponse
  {
    /// <summary>
    /// List of requested prices
    /// </summary>
    [DataMember(Name = "prices")]
    public virtual System.Collections.Generic.List<ProductPrice> Prices { get; set; } = new System.Collections.Generic.List<ProductPrice>();
  }
}
