/*
 * Carries the outcome of one motor check, with every member read-only and set once in the
 * constructor, so a result changes only by building a new one. Inside this file Double is an alias
 * for the significance compare class, not System.Double, while the double keyword still names the
 * numeric type. Equality compares every member, using that class for the two nullable doubles.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.ApplicationServices.VS_ValidateMotor
{
    /// <summary>
    /// Results of checking a standard rotary motor: dimensioning status, configuration result,
    /// currents for the loads, inertia, required output frequency, braking checks and default VPM.
    /// </summary>
    public class ValidateMotorResult : EqualityComparerBase<ValidateMotorResult>, ICloneable<ValidateMotorResult>
    {
        /// <summary>
        /// No argument is checked; null is accepted for every reference member and for the two
        /// optional numbers.
        /// </summary>
        public ValidateMotorResult(MotorDimensioningStatus dimensioningStatus, ConfigurationEngineServiceResult configurationEngineResult,
                                   MotorCurrentsForLoads currentData, double? sumOfMotorInertia, double? requiredOutputFrequency,
                                   ElectricalBrakingChecksResult brakingCheckResults, MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
                                   DefaultVPM defaultVpm)
        {
            DimensioningStatus = dimensioningStatus;
            ConfigurationEngineResult = configurationEngineResult;
            CurrentData = currentData;
            SumOfMotorInertia = sumOfMotorInertia;
            RequiredOutputFrequency = requiredOutputFrequency;
            BrakingCheckResults = brakingCheckResults;
            MechanicalBrakeCheckStatus = mechanicalBrakeCheckStatus;
            DefaultVpm = defaultVpm;
        }

        public MotorDimensioningStatus DimensioningStatus { get; }
        public ConfigurationEngineServiceResult ConfigurationEngineResult { get; }
        public MotorCurrentsForLoads CurrentData { get; }
        public double? SumOfMotorInertia { get; }
        public double? RequiredOutputFrequency { get; }
        public ElectricalBrakingChecksResult BrakingCheckResults { get; }
        public MechanicalBrakeCheckStatus MechanicalBrakeCheckStatus { get; }
        public DefaultVPM DefaultVpm { get; }

        /// <summary>
        /// Currents and configuration result are cloned; the other members are passed on as they stand.
        /// </summary>
        public ValidateMotorResult Clone()
            => new ValidateMotorResult(DimensioningStatus, ConfigurationEngineResult?.Clone(), CurrentData?.Clone(), SumOfMotorInertia,
                                       RequiredOutputFrequency, BrakingCheckResults, MechanicalBrakeCheckStatus, DefaultVpm);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not ValidateMotorResult other)
                return false;

            // Every member must match for two results to be equal. The chain stops at the first
            // mismatch, so the tolerant double comparisons run only when the status, configuration
            // result and currents already agree.
            return EqualityComparer<MotorDimensioningStatus>.Default.Equals(DimensioningStatus, other.DimensioningStatus)
                   && EqualityComparer<ConfigurationEngineServiceResult>.Default.Equals(ConfigurationEngineResult, other.ConfigurationEngineResult)
                   && EqualityComparer<MotorCurrentsForLoads>.Default.Equals(CurrentData, other.CurrentData)
                   && Double.IsNullableEqual(SumOfMotorInertia, other.SumOfMotorInertia)
                   && Double.IsNullableEqual(RequiredOutputFrequency, other.RequiredOutputFrequency)
                   && EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(BrakingCheckResults, other.BrakingCheckResults)
                   && Equals(MechanicalBrakeCheckStatus, other.MechanicalBrakeCheckStatus)
                   && EqualityComparer<DefaultVPM>.Default.Equals(DefaultVpm, other.DefaultVpm);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Covers the same eight members as Equals, so a member added to one must be added to
            // the other.
            hash.Add(DimensioningStatus);
            hash.Add(ConfigurationEngineResult);
            hash.Add(CurrentData);
            hash.Add(SumOfMotorInertia);
            hash.Add(RequiredOutputFrequency);
            hash.Add(BrakingCheckResults);
            hash.Add(MechanicalBrakeCheckStatus);
            hash.Add(DefaultVpm);
            return hash.ToHashCode();
        }
    }
}
