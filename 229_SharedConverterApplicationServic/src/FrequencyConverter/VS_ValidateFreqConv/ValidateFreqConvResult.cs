/*
 * Carries the outcome of validating one frequency converter type: the dimensioning status,
 * adjusted rated, maximum, regenerative and continuous currents, adjusted rated power, the
 * configuration engine result, control modes the converter cannot serve, derating factors, pulse
 * frequency data and two flags. OverallValidationResult takes Ok_Applicability from the
 * dimensioning status and falls back to Unknown when that status is null. Clone copies nested
 * objects through null-conditional Clone calls and copies the control modes into a fresh List,
 * while nullable doubles and flags are copied by value. Equals compares all twelve members, but
 * GetHashCode mixes only ten of them.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv
{
    /// <summary>
    /// The result of the validation of the converter types and dimensioning.
    /// </summary>
    public sealed class ValidateFreqConvResult : ConverterValidationResult<ValidateFreqConvResult>
    {
        /// <summary>
        /// The dimensioning state.
        /// </summary>
        public FreqConvDimensioningStatus DimensioningState { get; }

        /// <summary>
        /// Gets the adjusted rated current (<see cref="AdjustedRatedCurrent"/>) of the converter.
        /// </summary>
        public double? AdjustedRatedCurrent { get; }

        /// <summary>
        /// Gets the adjusted rated power (<see cref="AdjustedRatedPower"/>) of the converter.
        /// </summary>
        public double? AdjustedRatedPower { get; }

        /// <summary>
        /// Gets the configuration engine result for the converter.
        /// </summary>
        public ConfigurationEngineServiceResult ConfigurationEngineResult { get; }

        /// <summary>
        /// Gets the control modes that are not supported by the FreqConv.
        /// </summary>
        public IEnumerable<TechnologySpeedControlMode> NotSupportedControlModes { get; }

        /// <summary>
        /// Flag indicating whether there exists catalogue for <see cref="ConverterSettings.SelectedBrakingResistor"/> .
        /// </summary>
        public bool HasBrakingResistorCatalogData { get; }
        
        /// <summary>
        /// Gets the derating factors.
        /// </summary>
        public Shared.Converter.DomainModel.Common.ProductData.DeratingFactors DeratingFactors { get; }
        
        /// <summary>
        /// Gets the pulse frequency data with adjusted values.
        /// </summary>
        public PulseFrequencyData PulseFrequencyData { get; }

        /// <summary>
        /// Gets the adjusted maximum current (<see cref="AdjustedMaxCurrent"/>) of the converter.
        /// </summary>
        public double? AdjustedMaxCurrent { get; }

        /// <summary>
        /// Gets the adjusted maximum current (<see cref="AdjustedMaxRegenerativeCurrent"/>) of the converter in regenerative operation.
        /// </summary>
        public double? AdjustedMaxRegenerativeCurrent { get; }
        
        /// <summary>
        /// Gets the continuous current.
        /// </summary>
        public double? ContinuousCurrent { get; }

        /// <summary>
        /// Flag indicating whether a motor reactor warning was produced for this converter type or not.
        /// </summary>
        public bool MotorReactorNecessityWarning { get; }

        /// <inheritdoc />
        public ValidateFreqConvResult(
            FreqConvDimensioningStatus dimensioningState,
            double? adjustedRatedCurrent,
            double? adjustedRatedPower,
            ConfigurationEngineServiceResult configurationEngineResult,
            IEnumerable<TechnologySpeedControlMode> notSupportedControlModes,
            bool hasBrakingResistorCatalogData,
            DeratingFactors deratingFactors,
            PulseFrequencyData pulseFrequencyData,
            double? adjustedMaxCurrent,
            double? adjustedMaxRegenerativeCurrent,
            double? continuousCurrent,
            bool motorReactorNecessityWarning)
        {
            // Values are stored as passed. The control-mode enumerable is kept by reference, so a
            // caller that later changes that collection changes what this result reports and how
            // it compares. Clone avoids this for its copy by building a new List.
            this.AdjustedRatedPower = adjustedRatedPower;
            this.DimensioningState = dimensioningState;
            this.AdjustedRatedCurrent = adjustedRatedCurrent;
            this.ConfigurationEngineResult = configurationEngineResult;
            this.NotSupportedControlModes = notSupportedControlModes;
            this.HasBrakingResistorCatalogData = hasBrakingResistorCatalogData;
            this.DeratingFactors = deratingFactors;
            this.PulseFrequencyData = pulseFrequencyData;
            this.AdjustedMaxCurrent = adjustedMaxCurrent;
            this.AdjustedMaxRegenerativeCurrent = adjustedMaxRegenerativeCurrent;
            this.ContinuousCurrent = continuousCurrent;
            this.MotorReactorNecessityWarning = motorReactorNecessityWarning;
        }

        /// <inheritdoc />
        public override ValidateFreqConvResult
            Clone() => new(
                this.DimensioningState?.Clone(),
                this.AdjustedRatedCurrent,
                this.AdjustedRatedPower,
                this.ConfigurationEngineResult?.Clone(),
                this.NotSupportedControlModes != null ? new List<TechnologySpeedControlMode>(this.NotSupportedControlModes) : null,
                this.HasBrakingResistorCatalogData,
                this.DeratingFactors?.Clone(),
                this.PulseFrequencyData?.Clone(),
                this.AdjustedMaxCurrent,
                this.AdjustedMaxRegenerativeCurrent,
                this.ContinuousCurrent,
                this.MotorReactorNecessityWarning
            );

        /// <inheritdoc />
        public override bool Equals(
            object obj)
        {
            // Null is never equal to an existing result.
            if (obj == null)
            {
                return false;
            }

            // Identical references are equal without comparing members.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The class is sealed, so this matches only results of exactly this type.
            if (obj is not ValidateFreqConvResult comp)
            {
                return false;
            }

            // Here comp's member is the receiver of ObjectsEqual and this instance's member is the
            // argument, the reverse of the order used further down; the first differing member
            // ends the check with false.
            if (!comp.DimensioningState.ObjectsEqual(this.DimensioningState))
            {
                return false;
            }

            if (!comp.ConfigurationEngineResult.ObjectsEqual(this.ConfigurationEngineResult))
            {
                return false;
            }

            // Nullable doubles go through the significance library's Compare.Double.IsEqual rather
            // than ==, so its rules decide when two adjusted values, or a value and null, match.
            if (!Compare.Double.IsEqual(comp.AdjustedRatedCurrent, this.AdjustedRatedCurrent))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(comp.AdjustedRatedPower, this.AdjustedRatedPower))
            {
                return false;
            }

            // The control mode collections go through the SequenceEqualSafe helper instead of
            // Equals, which for a List would only compare references.
            if (!this.NotSupportedControlModes.SequenceEqualSafe(comp.NotSupportedControlModes))
            {
                return false;
            }
            
            if (this.HasBrakingResistorCatalogData != comp.HasBrakingResistorCatalogData)
            {
                return false;
            }

            if (!this.DeratingFactors.ObjectsEqual(comp.DeratingFactors))
            {
                return false;
            }

            // EqualityComparer.Default treats two nulls as equal and one null as unequal, and
            // otherwise calls the PulseFrequencyData.Equals override, which checks the frequency
            // list, the selectable flag and the selected frequency.
            if (!EqualityComparer<PulseFrequencyData>.Default.Equals(this.PulseFrequencyData, comp.PulseFrequencyData))
            {
                return false;
            }

            // The three remaining currents use the same significance comparison.
            if (!Compare.Double.IsEqual(this.AdjustedMaxCurrent, comp.AdjustedMaxCurrent))
            {
                return false;
            }
            
            if (!Compare.Double.IsEqual(this.AdjustedMaxRegenerativeCurrent, comp.AdjustedMaxRegenerativeCurrent))
            {
                return false;
            }
            
            if (!Compare.Double.IsEqual(this.ContinuousCurrent, comp.ContinuousCurrent))
            {
                return false;
            }

            // The last check compares the warning flag directly.
            if (this.MotorReactorNecessityWarning != comp.MotorReactorNecessityWarning)
            {
                return false;
            }

            // Reached only when every one of the twelve members matched.
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Only ten of the twelve members are added. AdjustedRatedPower and DeratingFactors
            // take part in Equals but not here, which only makes more unequal results share a
            // hash.
            HashCode hash = new();

            hash.Add(this.DimensioningState);
            hash.Add(this.ConfigurationEngineResult);
            hash.Add(this.AdjustedRatedCurrent);
            // The collection itself is not added, because HashCode.Add would then use the list's
            // reference hash; GetEnumerableHashCode supplies the value used instead.
            hash.Add(this.NotSupportedControlModes.GetEnumerableHashCode());
            hash.Add(this.HasBrakingResistorCatalogData);
            hash.Add(this.PulseFrequencyData);
            hash.Add(this.AdjustedMaxCurrent);
            hash.Add(this.AdjustedMaxRegenerativeCurrent);
            hash.Add(this.ContinuousCurrent);
            hash.Add(this.MotorReactorNecessityWarning);

            // Finalises the mix; HashCode is seeded per process, so the value is only meaningful
            // within one run.
            return hash.ToHashCode();
        }

        /// <inheritdoc/>
        public override ValidationResult OverallValidationResult => this.DimensioningState?.Ok_Applicability ?? ValidationResult.Unknown;
    }
}
