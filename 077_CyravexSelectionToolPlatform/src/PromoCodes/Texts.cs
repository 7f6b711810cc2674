/*
 * Caption, description and URL stored per key in a promo code's Texts, serialized as a data
 * contract.
 */
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.PromoCodes;

[DataContract]
public class Texts
{
    [DataMember]
    public string Caption { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string Url { get; set; }
}
