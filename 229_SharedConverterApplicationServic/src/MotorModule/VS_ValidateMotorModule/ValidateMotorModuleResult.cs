/*
 * Immutable result of motor module validation. It holds the dimensioning status, the configuration
 * engine result, derating factors, pulse frequency data, seven optional numbers taken from the
 * dimensioning data, and the motor reactor warning flag. ValidateMotorModuleServiceJob fills it
 * either from full dimensioning data or, on early exits, with fresh default objects and null
 * numbers. OverallValidationResult is read from DimensioningStatus and falls back to Ok when that
 * status is null. Clone, Equals and GetHashCode each cover all twelve properties.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule
{
    /// <summary>
    /// Result for service task: ValidateMotorModuleResult
    /// </summary>
    public sealed class ValidateMotorModuleResult : ConverterValidationResult<ValidateMotorModuleResult>
    {
        #region Public properties
        // ==========================================================================================================================================
        /// <summary>
        ///  <see cref="DimensioningStatus"/>
        /// </summary>
        public DimensioningStatus DimensioningStatus { get; }

        /// <summary>
        /// result object from configuration engine after request motor module
        /// </summary>
        public ConfigurationEngineServiceResult ConfigurationEngineResult { get;  }

        /// <summary>
        /// derating factors of motor module
        /// </summary>
        public DeratingFactors DeratingFactors { get; }

        /// <summary>
        /// PulseFrequencyData, in case of autmatic mode: calculated pulse frequency 
        /// </summary>
        public PulseFrequencyData PulseFrequencyData { get; }

        /// <summary>
        /// deratedData motor module 
        /// </summary>
        public double? AdjustedRatedPower { get; }
       
        /// <summary>
        /// max current from base data (adjustedData) motor module 
        /// </summary>
        public double? AdjustedMaxCurrent { get;}

        /// <summary>
        ///  max regenerative current from base data (adjustedData) motor module 
        /// </summary>
        public double? AdjustedMaxRegenerativeCurrent { get; }

        /// <summary>
        /// rated current from base data (adjustedData) motor module 
        /// </summary>
        public double? AdjustedRatedCurrent { get; }

        /// <summary>
        ///  continuous current
        /// </summary>
        public double? ContinuousCurrent { get; }

        /// <summary>
        /// from converterPulseFrequencyData: minimum pulse frequency
        /// </summary>
        public double? MinPulseFrequency { get; }

        /// <summary>
        /// from converterPulseFrequencyData: maximum pulse frequency
        /// </summary>
        public double? MaxPulseFrequency { get; }

        /// <summary>
        /// flag if a Motor Reactor is needed
        /// </summary>
        public bool MotorReactorNecessityWarning { get; }


        #endregion

        #region Constructors and Destructors
        // ==========================================================================================================================================

        /// <summary>
        /// Creates a new instance of <see cref="ValidateMotorModuleResult"/>
        /// </summary>
        public ValidateMotorModuleResult(DimensioningStatus dimensioningStatus, ConfigurationEngineServiceResult configurationEngineResult, DeratingFactors deratingFactors,
                            PulseFrequencyData pulseFrequencyData, double? adjustedRatedPower, double? adjustedMaxCurrent, double? adjustedMaxRegenerativeCurrent,
                           double? adjustedRatedCurrent, 
                            double? continuousCurrent, double? minPulseFrequency, double? maxPulseFrequency,
                            bool motorReactorNecessityWarning)
        {
            // DimensioningStatus feeds OverallValidationResult; a null status makes the overall
            // result Ok.
            DimensioningStatus = dimensioningStatus;
            // The job supplies either ConfigurationEngineServiceResult.CreateFrom of the
            // configurator status or ConfigurationEngineServiceResult.Empty on early exits.
            ConfigurationEngineResult = configurationEngineResult;
            DeratingFactors = deratingFactors;
            // On early exits the job passes a newly constructed PulseFrequencyData rather than
            // null.
            PulseFrequencyData = pulseFrequencyData;
            // The seven nullable numbers below are all null in early-exit results; otherwise they
            // come from the dimensioning data's AdjustedData, ConverterCurrentsData and pulse
            // frequency limits.
            AdjustedRatedPower = adjustedRatedPower;
            AdjustedMaxCurrent = adjustedMaxCurrent;
            // The job fills this from AdjustedData.MaxRegenerativeCurrent.
            AdjustedMaxRegenerativeCurrent = adjustedMaxRegenerativeCurrent;
            AdjustedRatedCurrent = adjustedRatedCurrent;
            // The job takes this from ConverterCurrentsData.ContinuousCurrent.
            ContinuousCurrent = continuousCurrent;
            // Min and max come from the limits' Value through a null-conditional, so an absent
            // limit arrives here as null.
            MinPulseFrequency = minPulseFrequency;
            MaxPulseFrequency = maxPulseFrequency;
            // Comes from CheckMotorReactorNecessityWarning; early-exit results pass false.
            MotorReactorNecessityWarning = motorReactorNecessityWarning;
        }
        #endregion Constructors and Destructors

        #region Public methods
        // ==============================================================================================================================================
        /// <summary>
        /// creates a deep copy
        /// </summary>
        /// <returns>deep copy of this object</returns>
        public override  ValidateMotorModuleResult Clone()
        {
            // Reference-type parts are cloned with ?.Clone so a null part stays null; the nullable
            // doubles and the bool are value types and are copied as they are.
            return new ValidateMotorModuleResult(DimensioningStatus?.Clone(), ConfigurationEngineResult?.Clone(), DeratingFactors?.Clone(), PulseFrequencyData?.Clone(), AdjustedRatedPower, AdjustedMaxCurrent, AdjustedMaxRegenerativeCurrent, AdjustedRatedCurrent, ContinuousCurrent, MinPulseFrequency, MaxPulseFrequency, MotorReactorNecessityWarning);
        }


        /// <summary>
        /// compares all properties
        /// </summary>
        /// <returns>true,if this and second object are content identically</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (obj == null)
            {
                return false;
            }

            // Same reference short-circuits the twelve-property comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The pattern match both filters out other types and binds the cast value for the
            // comparison.
            if (obj is ValidateMotorModuleResult other)
            {
                // Status, configuration result and derating factors use ObjectsEqual, pulse
                // frequency data uses the default equality comparer, the seven numbers use
                // Compare.Double.IsEqual and the flag uses exact equality; the && chain stops at
                // the first mismatch.
                return
                        DimensioningStatus.ObjectsEqual(other.DimensioningStatus) &&
                        ConfigurationEngineResult.ObjectsEqual(other.ConfigurationEngineResult) &&
                        DeratingFactors.ObjectsEqual(other.DeratingFactors) &&
                        EqualityComparer<PulseFrequencyData>.Default.Equals(PulseFrequencyData, other.PulseFrequencyData) &&
                        Compare.Double.IsEqual(AdjustedRatedPower, other.AdjustedRatedPower) &&
                        Compare.Double.IsEqual(AdjustedMaxCurrent, other.AdjustedMaxCurrent) &&
                        Compare.Double.IsEqual(AdjustedMaxRegenerativeCurrent, other.AdjustedMaxRegenerativeCurrent) &&
                        Compare.Double.IsEqual(AdjustedRatedCurrent, other.AdjustedRatedCurrent) &&
                        Compare.Double.IsEqual(ContinuousCurrent, other.ContinuousCurrent) &&
                        Compare.Double.IsEqual(MinPulseFrequency, other.MinPulseFrequency) &&
                        Compare.Double.IsEqual(MaxPulseFrequency, other.MaxPulseFrequency) &&
                        MotorReactorNecessityWarning == other.MotorReactorNecessityWarning;
            }

            // Reached only when the argument is a different type.
            return false;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A HashCode accumulator is used because twelve values are more than the eight that
            // the HashCode.Combine overloads accept.
            HashCode hash = new HashCode();
            // Values are added in constructor order, and that order affects the resulting hash
            // value.
            hash.Add(DimensioningStatus);
            hash.Add(ConfigurationEngineResult);
            hash.Add(DeratingFactors);
            hash.Add(PulseFrequencyData);
            hash.Add(AdjustedRatedPower);
            hash.Add(AdjustedMaxCurrent);
            hash.Add(AdjustedMaxRegenerativeCurrent);
            hash.Add(AdjustedRatedCurrent);
            hash.Add(ContinuousCurrent);
            hash.Add(MinPulseFrequency);
            hash.Add(MaxPulseFrequency);
            hash.Add(MotorReactorNecessityWarning);
            // Reference-type parts contribute their own GetHashCode, and null parts are accepted
            // by HashCode.Add.
            return hash.ToHashCode();
        }
        #endregion Public methods
        #region Overridden properties
        // ==============================================================================================================================================

        /// <summary>
        /// see <see cref="IValidationResult.OverallValidationResult"/>
        /// </summary>
        public override ValidationResult OverallValidationResult => DimensioningStatus?.Ok_Applicability ?? ValidationResult.Ok;

        #endregion Overridden properties
    }
}
