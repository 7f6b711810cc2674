/*
 * Describes the general catalogue data of a frequency converter: order number and options, series,
 * construction, frame size, cooling, configuration, pulse frequency, power derating, IP
 * protection, IGBT type and dimensions. Identity and mechanical values go to the base constructor,
 * and the converter-specific ones are kept here in get-only properties. Equals compares every
 * value itself rather than calling the base, ignoring case for strings and using Compare.Double
 * only for the derating factor. GetHashCode adds the same values in a fixed order, and Clone
 * rebuilds an instance through the constructor.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Converter.DomainModel.FrequencyConverter.ProductData
{
    public class GeneralData : BaseGeneralData, ICloneable<GeneralData>
    {
        public Configuration Configuration { get; }

        public bool CompactDeviceWithConverter { get; }

        public SZDouble PulseFrequencyFactorySetting { get; }

        public SZDouble? PowerDeratingFactor { get; }

        public TypeOfConstruction TypeOfConstruction { get; }

        public int IpProtection { get; }

        public int IgbtType { get; }

        /// <summary>
        /// typeOfConstruction sits among the base arguments in the parameter list but is stored
        /// here and is not passed to the base.
        /// </summary>
        public GeneralData(string orderNumber, string shortOptions, string series, int seriesId, string seriesDescription, TypeOfConstruction typeOfConstruction, string frameSize, CoolingMethod coolingMethod, Configuration configuration, bool compactDeviceWithConverter, SZDouble pulseFrequencyFactorySetting, SZDouble? powerDeratingFactor, int ipProtection, int igbtType, ProductDimensions productDimensions)
            : base(orderNumber, shortOptions, series, seriesId, seriesDescription, frameSize, coolingMethod, productDimensions)
        {
            Configuration = configuration;
            CompactDeviceWithConverter = compactDeviceWithConverter;
            PulseFrequencyFactorySetting = pulseFrequencyFactorySetting;
            PowerDeratingFactor = powerDeratingFactor;
            TypeOfConstruction = typeOfConstruction;
            IpProtection = ipProtection;
            IgbtType = igbtType;
        }

        /// <summary>
        /// Hides the base Clone with new, so a call made through a BaseGeneralData reference runs
        /// the base method instead of this one.
        /// </summary>
        public new GeneralData Clone()
        {
            // Named arguments bind each value to its parameter by name, so the many string
            // parameters cannot be swapped by position.
            return new GeneralData(
                orderNumber: this.OrderNumber,
                shortOptions: this.ShortOptions,
                series: this.Series,
                seriesId: this.SeriesId,
                seriesDescription: this.SeriesDescription,
                typeOfConstruction: this.TypeOfConstruction,
                frameSize: this.FrameSize,
                coolingMethod: this.CoolingMethod,
                configuration: this.Configuration,
                compactDeviceWithConverter: this.CompactDeviceWithConverter,
                pulseFrequencyFactorySetting: this.PulseFrequencyFactorySetting,
                powerDeratingFactor: this.PowerDeratingFactor,
                ipProtection: this.IpProtection,
                igbtType: this.IgbtType,

                productDimensions: this.ProductDimensions);
        }

        /// <summary>
        /// NotNullWhen(true) tells nullable analysis that obj is non-null whenever the result is
        /// true.
        /// </summary>
        public override bool Equals([NotNullWhen(true)] object? obj)
        {
            // as yields null for a null obj or for any type that is not GeneralData, so both cases
            // end in false at the next check.
            var x = obj as GeneralData;

            if (x is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Every base field is compared here directly, since base.Equals is not called. Strings
            // ignore case, so order numbers "abc" and "ABC" match. PulseFrequencyFactorySetting
            // uses SZDouble.Equals, while PowerDeratingFactor goes through Compare.Double.IsEqual.
            // ProductDimensions, checked last, counts two nulls as equal and a single null as
            // different.
            return
                    string.Equals(OrderNumber, x.OrderNumber, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(ShortOptions, x.ShortOptions, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(Series, x.Series, StringComparison.OrdinalIgnoreCase) &&
                    SeriesId.Equals(x.SeriesId) &&
                    string.Equals(SeriesDescription, x.SeriesDescription, StringComparison.OrdinalIgnoreCase) &&
                    TypeOfConstruction.Equals(x.TypeOfConstruction) &&
                    string.Equals(FrameSize, x.FrameSize, StringComparison.OrdinalIgnoreCase) &&
                    CoolingMethod.Equals(x.CoolingMethod) &&
                    Configuration.Equals(x.Configuration) &&
                    CompactDeviceWithConverter.Equals(x.CompactDeviceWithConverter) &&
                    PulseFrequencyFactorySetting.Equals(x.PulseFrequencyFactorySetting) &&
                    Compare.Double.IsEqual(PowerDeratingFactor, x.PowerDeratingFactor) &&
                    IpProtection.Equals(x.IpProtection) &&
                    IgbtType == x.IgbtType &&

                    (ProductDimensions?.Equals(x.ProductDimensions) ?? x.ProductDimensions is null);
        }

        /// <summary>
        /// Values are added in the same order in which Equals lists them; changing that order
        /// changes every hash.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();

            hash.Add(OrderNumber);
            hash.Add(ShortOptions);
            hash.Add(Series);
            hash.Add(SeriesId);
            hash.Add(SeriesDescription);
            hash.Add(TypeOfConstruction);
            hash.Add(FrameSize);
            hash.Add(CoolingMethod);
            hash.Add(Configuration);
            hash.Add(CompactDeviceWithConverter);
            hash.Add(PulseFrequencyFactorySetting);
            hash.Add(PowerDeratingFactor);
            hash.Add(IpProtection);
            hash.Add(IgbtType);
            hash.Add(ProductDimensions);

            return hash.ToHashCode();
        }
    }
}
