/*
 * Base for product data identifiers that compares and hashes only the base-type string, while each
 * derived class supplies its own copy through Clone.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.Common.ProductData;

public abstract class BaseProductDataId : EqualityComparerBase<BaseProductDataId>, IProductDataID, ICloneable<IProductDataID>
{
    /// <summary>
    /// Base type of the Id of any part of the product range
    /// </summary>
    public string DataIdBaseType { get; }

    protected BaseProductDataId(string dataIdBaseType)
    {
        DataIdBaseType = dataIdBaseType;
    }

    public override bool Equals(object? obj)
    {
        if (obj is not BaseProductDataId id) return false;
        if (ReferenceEquals(this, id)) return true;

        // The two-argument string.Equals is ordinal and case-sensitive, and two nulls count as
        // equal.
        return string.Equals(DataIdBaseType, id.DataIdBaseType);
    }

    public override int GetHashCode()
    {
        return unchecked(397 * 397) ^ (DataIdBaseType?.GetHashCode() ?? 0);
    }

    public abstract IProductDataID Clone();
}
