/*
 * Bundles a converter's general, electrical and derating-curve data into one immutable product
 * record that is compared part by part. T and V fix the concrete general and electrical data
 * types, so derived product classes expose typed parts without casting.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.Common.ProductData;

public abstract class BaseProductData<T, V> : EqualityComparerBase<BaseProductData<T, V>>
    where T : BaseGeneralData
    where V : BaseElectricalData
{
    /// <summary>
    /// General product data of any converter
    /// </summary>
    public T GeneralData { get; }

    /// <summary>
    /// Electrical product data of any converter
    /// </summary>
    public V ElectricalData { get; }

    /// <summary>
    /// Derating curve data of any converter
    /// </summary>
    public DeratingCurveData DeratingCurveData { get; }

    protected BaseProductData(T generalData, V electricalData, DeratingCurveData deratingCurveData)
    {
        GeneralData = generalData;
        ElectricalData = electricalData;
        DeratingCurveData = deratingCurveData;
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The pattern must match the same closed generic type, so an instance built with other T
        // or V arguments is never equal, even if its parts are.
        if (obj is not BaseProductData<T, V> productData)
            return false;

        // All three parts must agree through ObjectsEqual, and evaluation stops at the first part
        // that differs.
        return GeneralData.ObjectsEqual(productData.GeneralData) && ElectricalData.ObjectsEqual(productData.ElectricalData) && DeratingCurveData.ObjectsEqual(productData.DeratingCurveData);
    }

    public override int GetHashCode() => HashCode.Combine(GeneralData, ElectricalData, DeratingCurveData);
}
