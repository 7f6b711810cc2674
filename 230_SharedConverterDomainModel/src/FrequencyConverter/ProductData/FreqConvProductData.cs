/*
 * Groups everything known about one frequency converter product: the general, electrical and
 * derating data kept by the base, plus its identifier, environmental constraints and portfolio.
 * Clone copies each part through that part's own Clone, while Equals and GetHashCode add the three
 * extra parts to the base result. FreqConvProductDataComparer orders converters by rated power
 * using Compare.Double.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.FrequencyConverter.ProductData
{
    public class FreqConvProductData : BaseProductData<GeneralData, ElectricalData>, ICloneable<FreqConvProductData>
    {
        public readonly FreqConvProductDataId DataId;
        public readonly EnvironmentalConstraints EnvironmentalConstraints;
        public readonly ProductPortfolioData PortfolioData;

        public FreqConvProductData(
            FreqConvProductDataId dataId,
            GeneralData generalData,
            EnvironmentalConstraints environmentalConstraints,
            ElectricalData electricalData,
            DeratingCurveData deratingCurveData,
            ProductPortfolioData portfolioData)
            : base(generalData, electricalData, deratingCurveData)
        {
            DataId = dataId;
            EnvironmentalConstraints = environmentalConstraints;
            PortfolioData = portfolioData;
        }

        /// <summary>
        /// Each part is cloned through ?., so a missing part stays null in the copy; DataId.Clone
        /// returns the interface type and is cast back with as.
        /// </summary>
        public FreqConvProductData Clone()
        {
            return new FreqConvProductData(
                DataId?.Clone() as FreqConvProductDataId,
                GeneralData?.Clone(),
                EnvironmentalConstraints?.Clone(),
                ElectricalData?.Clone(),
                DeratingCurveData?.Clone(),
                PortfolioData?.Clone());
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not FreqConvProductData x)
            {
                return false;
            }

            // Each ?.Equals(...) ?? ... == null pair treats two nulls as equal, and a null on one
            // side only as different.
            return base.Equals(x) &&
                   (DataId?.Equals(x.DataId) ?? x.DataId == null) &&
                   (EnvironmentalConstraints?.Equals(x.EnvironmentalConstraints) ?? x.EnvironmentalConstraints == null) &&
                   (PortfolioData?.Equals(x.PortfolioData) ?? x.PortfolioData == null);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), DataId, EnvironmentalConstraints, PortfolioData);
        }
    }

    public class FreqConvProductDataComparer
    {
        /// <summary>
        /// Fits a Comparison&lt;FreqConvProductData&gt;, such as List.Sort expects, and sorts
        /// ascending by rated power. Powers that Compare.Double.IsEqual accepts give 0 before any
        /// order test; otherwise 1.5 against 2.2 gives -1 and 2.2 against 1.5 gives 1. Both
        /// converters and their ElectricalData must be non-null, because they are dereferenced
        /// directly.
        /// </summary>
        public static int CompareFrequencyConverter(FreqConvProductData converter1, FreqConvProductData converter2)
        {
            if (Compare.Double.IsEqual(converter1.ElectricalData.RatedPower, converter2.ElectricalData.RatedPower))
            {
                return 0;
            }

            if (Compare.Double.IsLower(converter1.ElectricalData.RatedPower, converter2.ElectricalData.RatedPower))
            {
                return -1;
            }

            return 1;
        }
    }
}
