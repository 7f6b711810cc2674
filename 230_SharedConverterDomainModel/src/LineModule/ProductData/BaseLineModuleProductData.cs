/*
 * Holds the three parts of a line module's product data (general, electrical and derating-curve),
 * which are set once through the constructor and exposed read-only. Clone builds a
 * LineModuleProductData from null-guarded clones of each part. Equals runs the null, reference and
 * type checks and then compares the parts pairwise with ObjectsEqual.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.LineModule.ProductData
{
    public abstract class BaseLineModuleProductData: EqualityComparerBase<LineModuleProductData>, ICloneable<LineModuleProductData>
    {
        public LineModuleGeneralData GeneralData { get; }

        public LineModuleElectricalData ElectricalData { get; }

        public LineModuleDeratingCurveData DeratingCurveData { get; }

        protected BaseLineModuleProductData(
            LineModuleGeneralData generalData,
            LineModuleElectricalData electricalData,
            LineModuleDeratingCurveData deratingCurveData)
        {
            GeneralData = generalData;
            ElectricalData = electricalData;
            DeratingCurveData = deratingCurveData;
        }

        /// <summary>
        /// Always produces a LineModuleProductData, whatever the runtime type of this; a null part
        /// stays null in the copy instead of throwing.
        /// </summary>
        public LineModuleProductData Clone()
        {
            return new LineModuleProductData(
                GeneralData?.Clone(),
                ElectricalData?.Clone(),
                DeratingCurveData?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Only a LineModuleProductData can match; any other type returns false before the
            // parts are touched.
            if (obj is not LineModuleProductData other)
            {
                return false;
            }

            return GeneralData.ObjectsEqual(other.GeneralData) &&
                   ElectricalData.ObjectsEqual(other.ElectricalData) &&
                   DeratingCurveData.ObjectsEqual(other.DeratingCurveData);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(GeneralData, ElectricalData, DeratingCurveData);
        }
    }
}
