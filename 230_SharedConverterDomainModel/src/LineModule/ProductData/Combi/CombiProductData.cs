/*
 * Line module product data for Combi units: the base class's general, electrical and derating
 * curve data plus a CombiCombinationsData. Clone copies each part through its own Clone and leaves
 * null parts null. Equality adds the combinations data to the base comparison.
 */
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Combi;

public class CombiProductData : BaseLineModuleProductData
{
    public CombiCombinationsData CombiCombinationsData { get; }

    public CombiProductData(LineModuleGeneralData generalData, LineModuleElectricalData electricalData, LineModuleDeratingCurveData deratingCurveData, CombiCombinationsData combiCombinationsData) : base(generalData, electricalData, deratingCurveData)
    {
        this.CombiCombinationsData = combiCombinationsData;
    }

    public CombiProductData Clone()
    {
        return new CombiProductData(GeneralData?.Clone(), ElectricalData?.Clone(), DeratingCurveData?.Clone(), this.CombiCombinationsData?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (this == obj)
            return true;

        if (obj is not CombiProductData data)
            return false;

        return base.Equals(data) && this.CombiCombinationsData.ObjectsEqual(data.CombiCombinationsData);
    }

    public override int GetHashCode()
    {
        // Combines the base hash with the combinations data, so the hash follows the same members
        // as Equals.
        return HashCode.Combine(base.GetHashCode(), this.CombiCombinationsData);
    }
}
