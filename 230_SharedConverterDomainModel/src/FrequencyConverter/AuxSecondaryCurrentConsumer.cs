/*
 * Identifies a secondary consumer of a primary auxiliary current consumer by order number, short
 * options, product type and product data ID. Clone copies the strings and the enum and clones the
 * ID, while Equals and GetHashCode cover all four members.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public class AuxSecondaryCurrentConsumer : EqualityComparerBase<AuxSecondaryCurrentConsumer>, ICloneable<AuxSecondaryCurrentConsumer>
{
    public string OrderNumber {get; init; }
    public string ShortOptions {get; init; }
    public ProductType ProductType {get; init; }
    public IProductDataID ProductDataId { get; init; }

    public AuxSecondaryCurrentConsumer (string orderNumber,
                                      string shortOptions,
                                      ProductType productType,
                                      IProductDataID productDataId)
    {
        OrderNumber = orderNumber;
        ShortOptions = shortOptions;
        ProductType = productType;
        ProductDataId = productDataId;
    }

    public AuxSecondaryCurrentConsumer Clone()
    {
        return new AuxSecondaryCurrentConsumer(
            OrderNumber,
            ShortOptions,
            ProductType,
            ProductDataId?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not AuxSecondaryCurrentConsumer data)
            return false;

        // The two-argument Equals here is the static object.Equals, so two null strings match and
        // non-null strings compare ordinally.
        if (!Equals(OrderNumber, data.OrderNumber))
            return false;

        if (!Equals(ShortOptions, data.ShortOptions))
            return false;

        if (ProductType != data.ProductType)
            return false;

        if (!Equals(ProductDataId, data.ProductDataId))
            return false;

        return true;
    }

    /// <summary>
    /// Combines the same four members that Equals checks, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(OrderNumber,
            ShortOptions,
            ProductType,
            ProductDataId);
    }
}
