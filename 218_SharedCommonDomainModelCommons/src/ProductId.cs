/*
 * Holds an immutable product identifier made of three strings, with equality and the hash over all
 * three. ToString hands the whole instance to OrderNumberOperations to build the complete order
 * number with extension texts.
 */
using System;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Identifies a product by its base order number, its short options and its extension texts.
    /// </summary>
    public class ProductId : EqualityComparerBase<ProductId>, ICloneable<ProductId>
    {
        /// <summary>
        /// Short options and extension texts default to empty strings. So ProductId("X") equals
        /// ProductId("X", "", ""), but not an instance built with null for either.
        /// </summary>
        public ProductId(string orderNumber, string shortOptions = "", string extensionTexts = "")
        {
            OrderNumber = orderNumber;
            ShortOptions = shortOptions;
            ExtensionTexts = extensionTexts;
        }

        public string OrderNumber { get; }

        public string ShortOptions { get; }

        public string ExtensionTexts { get; }

        public ProductId Clone() => new ProductId(OrderNumber, ShortOptions, ExtensionTexts);

        public override bool Equals(object obj) =>
            obj is ProductId other && OrderNumber == other.OrderNumber && ShortOptions == other.ShortOptions && ExtensionTexts == other.ExtensionTexts;

        public override int GetHashCode() => HashCode.Combine(OrderNumber, ShortOptions, ExtensionTexts);

        public override string ToString() => OrderNumberOperations.GetCompleteOrderNumberWithExtensionTexts(this);

    }
}
