/*
 * Extends the shared complete dimensioning data with four frequency-converter parts:
 * braking-resistor results, braking-resistor and braking-chopper adjusted data, and
 * regenerative-energy data. The constructor passes the eleven shared parts to the base class and
 * keeps these four in get-only properties. Clone copies every part by calling its own Clone,
 * keeping missing parts as null. Equals first checks the four added parts and only then defers to
 * the base comparison. GetHashCode mixes the base hash with the same four parts.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <summary>
    /// Only one instance per frequency converter.
    /// Base type enters the data to be used in calculation and calculation fills this DTO with
    /// the results.
    /// </summary>
    public class FreqConvCompleteDimensioningData : CompleteDimensioningData, ICloneable<FreqConvCompleteDimensioningData>
    {
        /// <summary>
        /// The dimensioning results of Braking Resistor calculations.
        /// </summary>
        public FreqConvBrakingResistorDimensioningResults? BrakingResistorDimensioningResults { get; }
        
        public BrakingResistorData? BrakingResistorAdjustedData { get; }

        /// <summary>
        /// The data of Braking Chopper calculations.
        /// </summary>
        public BrakingChopperData? BrakingChopperAdjustedData { get; }

        public RegenerativeEnergyData? RegenerativeEnergyData { get; }

        /// <summary>
        /// Every part is nullable. The four parts kept by this class sit in positions five to eight
        /// of the parameter list, between the adjusted data and the currents data, so positional
        /// callers must keep that order.
        /// </summary>
        public FreqConvCompleteDimensioningData(
            FreqConvDimensioningStatus? dimensioningStatus,
            DimensioningResults? dimensioningResults,
            DimensioningResultsOverload? dimensioningResultsOverload,
            ConverterAdjustedData? adjustedData,
            FreqConvBrakingResistorDimensioningResults? brakingResistorDimensioningResults,
            BrakingResistorData? brakingResistorAdjustedData,
            BrakingChopperData? brakingChopperAdjustedData,
            RegenerativeEnergyData? regenerativeEnergyData,
            ConverterCurrentsData? freqConvCurrentsData,
            AmbientConditionLimits? ambientConditionLimits,
            Frequencies? frequencies,
            ConverterPulseFrequencyData? converterPulseFrequencyData,
            MaxMotorSpeedData? maxMotorSpeedData,
            DeratingFactors? deratingFactors,
            PulseFrequencyData? pulseFrequencyData) 
            : base(dimensioningStatus, dimensioningResults, dimensioningResultsOverload, adjustedData, freqConvCurrentsData, ambientConditionLimits, frequencies, converterPulseFrequencyData, maxMotorSpeedData, deratingFactors, pulseFrequencyData)
        {
            BrakingResistorDimensioningResults = brakingResistorDimensioningResults;
            BrakingResistorAdjustedData = brakingResistorAdjustedData;
            BrakingChopperAdjustedData = brakingChopperAdjustedData;
            RegenerativeEnergyData = regenerativeEnergyData;
        }

        /// <summary>
        /// Arguments follow the constructor order exactly, with each part cloned through ?.Clone()
        /// so a null part stays null. A DimensioningStatus whose runtime type is not
        /// FreqConvDimensioningStatus becomes null through the as cast instead of being copied.
        /// </summary>
        public FreqConvCompleteDimensioningData Clone() => new FreqConvCompleteDimensioningData(
            (this.DimensioningStatus as FreqConvDimensioningStatus)?.Clone(),
            this.DimensioningResults?.Clone(),
            this.DimensioningResultsOverload?.Clone(),
            this.AdjustedData?.Clone(),
            this.BrakingResistorDimensioningResults?.Clone(),
            this.BrakingResistorAdjustedData?.Clone(),
            this.BrakingChopperAdjustedData?.Clone(),
            this.RegenerativeEnergyData?.Clone(),
            this.ConverterCurrentsData?.Clone(),
            this.AmbientConditionLimits?.Clone(),
            this.Frequencies?.Clone(),
            this.ConverterPulseFrequencyData?.Clone(),
            this.MaxMotorSpeedData?.Clone(),
            this.DeratingFactors?.Clone(),
            this.PulseFrequencyData?.Clone());

        /// <summary>
        /// Any other type, or null, is rejected by the type pattern. The four added parts are
        /// checked first so that a difference exits early. The original obj is then handed to
        /// base.Equals for the shared parts.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (!(obj is FreqConvCompleteDimensioningData otherData))
                return false;
            
            if (!ObjectExtensions.ObjectsEqual(BrakingResistorDimensioningResults, otherData.BrakingResistorDimensioningResults))
                return false;

            if (!ObjectExtensions.ObjectsEqual(BrakingResistorAdjustedData, otherData.BrakingResistorAdjustedData))
                return false;
            
            if (!ObjectExtensions.ObjectsEqual(BrakingChopperAdjustedData, otherData.BrakingChopperAdjustedData))
                return false;

            if (!ObjectExtensions.ObjectsEqual(RegenerativeEnergyData, otherData.RegenerativeEnergyData))
                return false;

            return base.Equals(obj);
        }

        /// <summary>
        /// Combines the base hash with the four added parts, matching the parts Equals checks
        /// itself.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), BrakingResistorDimensioningResults, BrakingResistorAdjustedData, BrakingChopperAdjustedData, RegenerativeEnergyData);
    }
}
