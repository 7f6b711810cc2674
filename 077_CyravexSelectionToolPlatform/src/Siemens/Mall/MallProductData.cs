/*
 * Data contracts for mall product lookup JSON. Each DataMember name fixes the JSON key, so
 * renaming a C# property does not change the wire format. MallProducts wraps the list under the
 * "products" key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    [DataContract]
    public class MallProductData
    {
        [DataMember(Name = "articleNumber")]
        public string ArticleNumber { get; set; }

        [DataMember(Name = "currency")]
        public string Currency { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// A numeric price stored as a double. ListpriceText holds a separate text form.
        /// </summary>
        [DataMember(Name = "listprice")]
        public double Listprice { get; set; }

        [DataMember(Name = "listpriceText")]
        public string ListpriceText { get; set; }

        [DataMember(Name = "masterNodeId")]
        public string MasterNodeId { get; set; }

        /// <summary>
        /// A string, not a bool, so the value is kept exactly as it appears in the payload.
        /// </summary>
        [DataMember(Name = "productFound")]
        public string ProductFound { get; set; }

        [DataMember(Name = "requestedArticleNumber")]
        public string RequestedArticleNumber { get; set; }
    }

    [DataContract]
    public class MallProducts
    {
        [DataMember(Name = "products")]
        public IEnumerable<MallProductData> Products { get; set; }
    }
}
