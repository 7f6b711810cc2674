/*
 * Data contract for one product's price record. It gives the list and customer prices both as
 * nullable numbers and as text, and adds lookup, request and unit details.
 */
using System.Runtime.Serialization;

namespace Siemens.PriceApi.Client.Models;

[DataContract]
public class CloudClientProduct
{
    /// <summary>
    /// Serialized as "customerprice". Under data contract serialization, members without a Name
    /// keep their property name, and names are case-sensitive.
    /// </summary>
    [DataMember(Name = "customerprice")]
    public decimal? CustomerPrice { get; set; }

    [DataMember]
    public string ArticleNumber { get; set; } = string.Empty;

    [DataMember]
    public string Currency { get; set; } = string.Empty;

    [DataMember(Name = "customerpriceText")]
    public string CustomerPriceText { get; set; } = string.Empty;

    [DataMember]
    public string Description { get; set; } = string.Empty;

    [DataMember(Name = "listprice")]
    public decimal? ListPrice { get; set; }

    [DataMember(Name = "listpriceText")]
    public string ListPriceText { get; set; } = string.Empty;

    [DataMember]
    public long MasterNodeId { get; set; }

    [DataMember]
    public bool NeedsRequestForListPrice { get; set; }

    [DataMember]
    public bool NeedsRequestForCustomerPrice { get; set; }

    [DataMember]
    public bool ProductFound { get; set; }

    [DataMember]
    public string RequestedArticleNumber { get; set; } = string.Empty;

    [DataMember]
    public decimal Units { get; set; }

    [DataMember]
    public string UnitUiValue { get; set; } = string.Empty;
}
