/*
 * Holds the power figures computed for a DC link: continuous and maximum power, their regenerative
 * counterparts, and optional emergency, additional, mechanical and infeed ramp values. Three value
 * constructors chain, each adding fields to the previous one, and Clone uses the widest so every
 * field is copied. Equality compares all twelve values with Double.IsEqual, and GetTotalPowers
 * adds the optional additional values onto the base continuous and maximum power.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel
{
    using System;

    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel;
    using Siemens.Sizer.Significance.Compare;
    using Double = Siemens.Sizer.Significance.Compare.Double;

    [Serializable]
    public class CalculatedPowerValues : EqualityComparerBase<CalculatedPowerValues>, ICloneable<CalculatedPowerValues>
    {
        public double ContinuousPower { get; set; }

        public double MaxPower { get; set; }

        public double RegenerativeContinuousPower { get; set; }

        public double RegenerativeMaxPower { get; set; }

        public double? EmergencyMaxPower { get; set; }

        public double? AdditionalContinuousPower { get; set; }

        /// <summary>
        /// AdditionalContinuousPower and AdditionalMaxPower are set only by the twelve-argument
        /// constructor or directly through their setters, and GetTotalPowers treats a null here as
        /// 0.
        /// </summary>
        public double? AdditionalMaxPower { get; set; }

        public double? ContinuousMechanicalPower { get; set; }

        public double? MaxRampUpMechanicalPower { get; set; }

        public double? MaxRampDownMechanicalPower { get; set; }

        public double? MaxRampUpInfeedPower { get; set; }

        public double? MaxRampDownInfeedPower { get; set; }

        /// <summary>
        /// Leaves the four base values at 0 and all eight nullable values at null, for callers that
        /// set the properties afterwards.
        /// </summary>
        public CalculatedPowerValues()
        {
        }

        public CalculatedPowerValues(double continuousPower, double maxPower, double regenerativeContinuousPower, double regenerativeMaxPower)
        {
            ContinuousPower = continuousPower;
            MaxPower = maxPower;
            RegenerativeContinuousPower = regenerativeContinuousPower;
            RegenerativeMaxPower = regenerativeMaxPower;
        }

        /// <summary>
        /// Sets the four base values through the shorter constructor, then the emergency,
        /// mechanical and infeed values; the two additional powers stay null.
        /// </summary>
        public CalculatedPowerValues(
            double continuousPower,
            double maxPower,
            double regenerativeContinuousPower,
            double regenerativeMaxPower,
            double? emergencyMaxPower,
            double? continuousMechanicalPower,
            double? maxRampUpMechanicalPower,
            double? maxRampDownMechanicalPower,
            double? maxRampUpInfeedPower,
            double? maxRampDownInfeedPower)
            :this(continuousPower, maxPower, regenerativeContinuousPower, regenerativeMaxPower)
        {
            EmergencyMaxPower = emergencyMaxPower;
            ContinuousMechanicalPower = continuousMechanicalPower;
            MaxRampUpMechanicalPower = maxRampUpMechanicalPower;
            MaxRampDownMechanicalPower = maxRampDownMechanicalPower;
            MaxRampUpInfeedPower = maxRampUpInfeedPower;
            MaxRampDownInfeedPower = maxRampDownInfeedPower;
        }

        /// <summary>
        /// The widest constructor: it passes everything except the two additional powers down the
        /// chain and sets those two last, so all twelve fields end up assigned.
        /// </summary>
        public CalculatedPowerValues(
            double continuousPower,
            double maxPower,
            double regenerativeContinuousPower,
            double regenerativeMaxPower,
            double? emergencyMaxPower,
            double? additionalContinuousPower,
            double? additionalMaxPower,
            double? continuousMechanicalPower,
            double? maxRampUpMechanicalPower,
            double? maxRampDownMechanicalPower,
            double? maxRampUpInfeedPower,
            double? maxRampDownInfeedPower)
            : this(continuousPower, maxPower, regenerativeContinuousPower, regenerativeMaxPower, 
                emergencyMaxPower, continuousMechanicalPower, maxRampUpMechanicalPower, maxRampDownMechanicalPower,
                maxRampUpInfeedPower, maxRampDownInfeedPower)
        {
            AdditionalContinuousPower = additionalContinuousPower;
            AdditionalMaxPower = additionalMaxPower;
        }
        
        /// <summary>
        /// Uses the twelve-argument constructor so the additional powers carry over, which the
        /// ten-argument one would leave null.
        /// </summary>
        public CalculatedPowerValues Clone()
        {
            return new CalculatedPowerValues(ContinuousPower, MaxPower, RegenerativeContinuousPower, RegenerativeMaxPower,
                EmergencyMaxPower, AdditionalContinuousPower, AdditionalMaxPower, ContinuousMechanicalPower,
                MaxRampUpMechanicalPower, MaxRampDownMechanicalPower, MaxRampUpInfeedPower, MaxRampDownInfeedPower);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            
            // Each of the twelve power values must pass Double.IsEqual, nullable ones included;
            // the first value that fails ends the check.
            if (!(obj is CalculatedPowerValues other)) return false;
            return Double.IsEqual(ContinuousPower, other.ContinuousPower)
                   && Double.IsEqual(MaxPower, other.MaxPower)
                   && Double.IsEqual(RegenerativeContinuousPower, other.RegenerativeContinuousPower)
                   && Double.IsEqual(RegenerativeMaxPower, other.RegenerativeMaxPower)
                   && Double.IsEqual(AdditionalContinuousPower, other.AdditionalContinuousPower)
                   && Double.IsEqual(AdditionalMaxPower, other.AdditionalMaxPower)
                   && Double.IsEqual(EmergencyMaxPower, other.EmergencyMaxPower)
                   && Double.IsEqual(ContinuousMechanicalPower, other.ContinuousMechanicalPower)
                   && Double.IsEqual(MaxRampUpMechanicalPower, other.MaxRampUpMechanicalPower)
                   && Double.IsEqual(MaxRampDownMechanicalPower, other.MaxRampDownMechanicalPower)
                   && Double.IsEqual(MaxRampUpInfeedPower, other.MaxRampUpInfeedPower)
                   && Double.IsEqual(MaxRampDownInfeedPower, other.MaxRampDownInfeedPower);
        }

        public override int GetHashCode()
        {
            // Adds all twelve values in the same order in which Equals checks them.
            HashCode hashCode = new HashCode();
            hashCode.Add(ContinuousPower);
            hashCode.Add(MaxPower);
            hashCode.Add(RegenerativeContinuousPower);
            hashCode.Add(RegenerativeMaxPower);
            hashCode.Add(EmergencyMaxPower);
            hashCode.Add(AdditionalContinuousPower);
            hashCode.Add(AdditionalMaxPower);
            hashCode.Add(ContinuousMechanicalPower);
            hashCode.Add(MaxRampUpMechanicalPower);
            hashCode.Add(MaxRampDownMechanicalPower);
            hashCode.Add(MaxRampUpInfeedPower);
            hashCode.Add(MaxRampDownInfeedPower);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Returns continuous plus additional continuous power and max plus additional max power,
        /// treating a missing additional value as 0. For example ContinuousPower 10,
        /// AdditionalContinuousPower null, MaxPower 20 and AdditionalMaxPower 5 give (10, 25). The
        /// first tuple element is named meanPower but holds the continuous total.
        /// </summary>
        public (double meanPower, double maxPower) GetTotalPowers()
        {
            var totalContinuousPower = ContinuousPower + (AdditionalContinuousPower ?? 0);
            var totalMaxPower = MaxPower + (AdditionalMaxPower ?? 0);
            return (totalContinuousPower, totalMaxPower);
        }
    }
}
