using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using System;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Complete container for a converter's dimensioning
    /// </summary>
    public class CompleteDimensioningData : EqualityComparerBase<CompleteDimensioningData>, ICloneable<CompleteDimensioningData>
    {
        #region Properties
        /// <summary>
        /// The object holding the dimensioning status.
        /// </summary>
        public DimensioningStatus DimensioningStatus { get; }
        /// <summary>
        /// The object holding the dimensioning results.
        /// </summary>
        public DimensioningResults DimensioningResults { get; }
        /// <summary>
        /// The object holding the dimensioning results if overload is possible.
        /// </summary>
        public DimensioningResultsOverload DimensioningResultsOverload { get; }
        /// <summary>
        /// The object holding the product data adjusted to the current client settings.
        /// </summary>
        public ConverterAdjustedData AdjustedData { get; }
        /// <summary>
        /// All currents assigned to the Converter. All may be null if they have not been calculated, yet.
        /// </summary>
        public ConverterCurrentsData ConverterCurrentsData { get; }
        /// <summary>
        /// All limits for the Converter's ambient conditions. Null if the ambient conditions have not been set, yet.
        /// </summary>
        public AmbientConditionLimits AmbientConditionLimits { get; }
        /// <summary>
        /// All frequencies assigned to the Converter. All may be null if they have not been calculated, yet.
        /// </summary>
        public Frequencies Frequencies { get; }
        /// <summary>
        /// All pulse frequency data for the converter.
        /// </summary>
        public ConverterPulseFrequencyData ConverterPulseFrequencyData { get; }
        /// <summary>
        /// Max motor speed data of the converter.
        /// </summary>
        public MaxMotorSpeedData MaxMotorSpeedData { get; }
        /// <summary>
        /// All the converter's derating factors. Most may be null if they have not been calculated, yet. Check the implementing class for details.
        /// </summary>
        public DeratingFactors DeratingFactors { get; }
        /// <summary>
        /// The required pulse frequency data for the converter.
        /// </summary>
        public PulseFrequencyData PulseFrequencyData { get; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Constructor initializing only the stuff that is interesting during the dimensioning.
        /// </summary>
        /// <param name="dimensioningStatus"></param>
        /// <param name="dimensioningResults"></param>
        /// <param name="dimensioningResultsOverload"></param>
        /// <param name="adjustedData"></param>
        /// <param name="converterCurrentsData"></param>
        /// <param name="ambientConditionLimits"></param>
        /// <param name="frequencies"></param>
        /// <param name="converterPulseFrequencyData"></param>
        /// <param name="maxMotorSpeedData"></param>
        /// <param name="deratingFactors"></param>
        /// <param name="pulseFrequencyData"></param>
        public CompleteDimensioningData(
            DimensioningStatus dimensioningStatus,
            DimensioningResults dimensioningResults,
            DimensioningResultsOverload dimensioningResultsOverload,
            ConverterAdjustedData adjustedData,
            ConverterCurrentsData converterCurrentsData,
            AmbientConditionLimits ambientConditionLimits,
            Frequencies frequencies,
            ConverterPulseFrequencyData converterPulseFrequencyData,
            MaxMotorSpeedData maxMotorSpeedData,
            DeratingFactors deratingFactors,
            PulseFrequencyData pulseFrequencyData)
        {
            // Any of the parts may be null, and Clone copes with that through its null-conditional
            // calls.
            DimensioningStatus = dimensioningStatus;
            DimensioningResults = dimensioningResults;
            DimensioningResultsOverload = dimensioningResultsOverload;
            AdjustedData = adjustedData;
            ConverterCurrentsData = converterCurrentsData;
            AmbientConditionLimits = ambientConditionLimits;
            Frequencies = frequencies;
            ConverterPulseFrequencyData = converterPulseFrequencyData;
            MaxMotorSpeedData = maxMotorSpeedData;
            DeratingFactors = deratingFactors;
            PulseFrequencyData = pulseFrequencyData;
        }

        #endregion Constructors

        public CompleteDimensioningData Clone()
        {
            // Makes a deep copy, part by part. A null part stays null in the copy and does not
            // throw.
            return new CompleteDimensioningData(
                DimensioningStatus?.Clone(),
                DimensioningResults?.Clone(),
                DimensioningResultsOverload?.Clone(),
                AdjustedData?.Clone(),
                ConverterCurrentsData?.Clone(),
                AmbientConditionLimits?.Clone(), 
                Frequencies?.Clone(),
                ConverterPulseFrequencyData?.Clone(),
                MaxMotorSpeedData?.Clone(),
                DeratingFactors?.Clone(),
                PulseFrequencyData?.Clone());
        }

        #region Overrides
        /// <summary>
        /// Checks only that the type matches, with no reference shortcut, then compares every part
        /// by value and stops at the first difference. ObjectsEqual is called on this object's
        /// parts, so the result for a null part depends on that helper.
        /// </summary>
        public override bool Equals(object obj)
        {
            CompleteDimensioningData other = obj as CompleteDimensioningData;
            if (other is null)
            {
                return false;
            }

            if (!DimensioningStatus.ObjectsEqual(other.DimensioningStatus)) { return false; }
            if (!DimensioningResults.ObjectsEqual(other.DimensioningResults)) { return false; }
            if (!DimensioningResultsOverload.ObjectsEqual(other.DimensioningResultsOverload)) { return false; }
            if (!AdjustedData.ObjectsEqual(other.AdjustedData)) { return false; }
            if (!ConverterCurrentsData.ObjectsEqual(other.ConverterCurrentsData)) { return false; }
            if (!AmbientConditionLimits.ObjectsEqual(other.AmbientConditionLimits)) { return false; }
            if (!Frequencies.ObjectsEqual(other.Frequencies)) { return false; }
            if (!ConverterPulseFrequencyData.ObjectsEqual(other.ConverterPulseFrequencyData)) { return false; }
            if (!MaxMotorSpeedData.ObjectsEqual(other.MaxMotorSpeedData)) { return false; }
            if (!DeratingFactors.ObjectsEqual(other.DeratingFactors)) { return false; }
            if (!PulseFrequencyData.ObjectsEqual(other.PulseFrequencyData)) { return false; }

            return true;
        }

        public override int GetHashCode()
        {
            // Every part that Equals checks is also added here, which keeps equal objects on the
            // same hash.
            var hash = new HashCode();

            hash.Add(this.DimensioningStatus);
            hash.Add(DimensioningResults);
            hash.Add(DimensioningResultsOverload);
            hash.Add(AdjustedData);
            hash.Add(ConverterCurrentsData);
            hash.Add(AmbientConditionLimits);
            hash.Add(Frequencies);
            hash.Add(ConverterPulseFrequencyData);
            hash.Add(MaxMotorSpeedData);
            hash.Add(DeratingFactors);
            hash.Add(PulseFrequencyData);
            return hash.ToHashCode();
        }
        #endregion Overrides

    }
}
