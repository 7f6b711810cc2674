/*
 * Extends the shared converter base-type record with frequency-converter values: the product data
 * id, configuration, construction type, maximum DC link voltage, options, protection, phase count,
 * mains frequency, reference voltage and adjusted data. The constructor hands the values common to
 * all converters to the base class and keeps the rest in get-only properties, so an instance does
 * not change after construction. Equals requires base equality plus equality of each added value,
 * with the two voltages compared through the significance library's double comparison. Clone
 * rebuilds the object through the same constructor, cloning the nested objects and passing plain
 * values through.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <summary>
    /// Input data (Sizing Strategy) and output data (Dimensioning Result) of a frequency converter base type
    /// </summary>
    public class FreqConvBasetypeData : ConverterBaseTypeData
    {
        public Configuration Configuration { get; }
        
        public double MaxDcLinkVoltage { get; }
        
        public TypeOfConstruction TypeOfConstruction { get; }
        
        public FreqConvProductDataId DataId { get; }
        
        public string ShortOptions { get; }

        public int IpProtection { get; }

        public int MainPhases { get; }

        /// <summary>
        /// Frequency of the supply voltage of the frequency converter.
        /// </summary>
        public int? MainsFrequency { get; }
        
        /// <summary>
        /// Reference voltage of the Infeed / Supply voltage which can also called Line Voltage.
        /// </summary>
        public SZDouble ReferenceVoltage { get; }
        
        public ConverterAdjustedData AdjustedData { get; }

        /// <summary>
        /// The base receives its arguments in a different order from this signature (ratedCurrent,
        /// ratedPower, then maxCurrent), so positional callers must follow this list and not the
        /// base's. Its boolean argument is derived as mainPhases &gt; 0, so 3 phases gives true and
        /// 0 or a negative count gives false.
        /// </summary>
        public FreqConvBasetypeData(
            FreqConvProductDataId dataId,
            string series,
            int seriesId,
            string seriesDescription,
            string orderNumber,
            TypeOfConstruction typeOfConstruction,
            Configuration configuration,
            CoolingMethod coolingMethod,
            SZDouble maxCurrent,
            SZDouble ratedCurrent,
            SZDouble ratedPower,
            double maxDcLinkVoltage,
            FreqConvDimensioningStatus dimensioningState,
            DimensioningResults? dimensioningResults,
            ConverterAdjustedData adjustedData,
            DeratingFactors deratingFactors,
            ICurrentCheckForMotor currentCheckForMotor,
            bool productAvailableInDatabase,
            string frameSize, 
            string shortOptions, 
            int ipProtection, 
            int mainPhases,
            int? mainsFrequency,
            SZDouble referenceVoltage,
            IReadOnlyList<TechnologyFieldbus>? fieldBus
            ) 
            : base(series, seriesId, seriesDescription, orderNumber, frameSize, coolingMethod, 
                ratedCurrent, ratedPower, maxCurrent, currentCheckForMotor, 
                productAvailableInDatabase, dimensioningState, dimensioningResults, deratingFactors, mainPhases > 0, fieldBus)
        {
            
            DataId = dataId;
            Configuration = configuration;
            MaxDcLinkVoltage = maxDcLinkVoltage;
            AdjustedData = adjustedData;
            TypeOfConstruction = typeOfConstruction;
            ShortOptions = shortOptions;
            IpProtection = ipProtection;
            MainPhases = mainPhases;
            MainsFrequency = mainsFrequency;
            ReferenceVoltage = referenceVoltage;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
                
            if (ReferenceEquals(this, obj))
                return true;

            // The type pattern also accepts subclasses of this type; any other type falls through
            // and returns false.
            if (obj is FreqConvBasetypeData otherData)
            {

                // MaxDcLinkVoltage and ReferenceVoltage go through Compare.Double.IsEqual rather
                // than ==, whereas the integer, enum and string values are compared exactly.
                // DataId and AdjustedData are compared through ObjectExtensions.ObjectsEqual, and
                // base.Equals covers the values held by the base class.
                if (base.Equals(otherData) 
                    && Configuration == otherData.Configuration 
                    && Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxDcLinkVoltage, otherData.MaxDcLinkVoltage)
                    && TypeOfConstruction.Equals(otherData.TypeOfConstruction)
                    && ObjectExtensions.ObjectsEqual(DataId, otherData.DataId)
                    && ObjectExtensions.ObjectsEqual(AdjustedData, otherData.AdjustedData)
                    && string.Equals(ShortOptions, otherData.ShortOptions)
                    && IpProtection == otherData.IpProtection
                    && MainPhases == otherData.MainPhases
                    && MainsFrequency == otherData.MainsFrequency
                    && Siemens.Sizer.Significance.Compare.Double.IsEqual(ReferenceVoltage, otherData.ReferenceVoltage))
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Starts from the base hash and then mixes in DimensioningStatus and each value added by
        /// this class. A value added to Equals should also be added here.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();

            hash.Add(base.GetHashCode());
            hash.Add(this.DimensioningStatus);
            hash.Add(this.DataId);
            hash.Add(this.AdjustedData);
            hash.Add(this.Configuration);
            hash.Add(this.MaxDcLinkVoltage);
            hash.Add(this.TypeOfConstruction);
            hash.Add(this.ShortOptions);
            hash.Add(this.IpProtection);
            hash.Add(this.MainPhases);
            hash.Add(this.MainsFrequency);
            hash.Add(this.ReferenceVoltage);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Each nested object is cloned with ?.Clone(); the null-forgiving ! only silences
        /// nullability warnings, so a null source still passes null to the constructor. Both as
        /// casts yield null when the value has another runtime type, for example a
        /// DimensioningStatus that is not a FreqConvDimensioningStatus. Strings and value-typed
        /// fields are passed as they are, and FieldBus is copied through CloneList.
        /// </summary>
        public override BaseBaseTypeData Clone() => new FreqConvBasetypeData(
            (this.DataId?.Clone() as FreqConvProductDataId)!,
            this.Series,
            this.SeriesId,
            this.SeriesDescription,
            this.OrderNumber,
            this.TypeOfConstruction,
            this.Configuration,
            this.CoolingMethod,
            this.MaxCurrent,
            this.RatedCurrent,
            this.RatedPower,
            this.MaxDcLinkVoltage,
            (this.DimensioningStatus as FreqConvDimensioningStatus)?.Clone()!,
            this.DimensioningResults?.Clone(),
            this.AdjustedData?.Clone()!,
            this.DeratingFactors?.Clone()!,
            this.CurrentCheckForMotor?.Clone()!,
            this.ProductAvailableInDatabase,
            this.FrameSize,
            this.ShortOptions,
            this.IpProtection,
            this.MainPhases,
            this.MainsFrequency,
            this.ReferenceVoltage,
            this.FieldBus?.CloneList()!);
    }
}
