using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using Significance = Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Class for power values in regenerative operation
    /// </summary>
    public class MotorRegenerativePowers : EqualityComparerBase<MotorRegenerativePowers>, ICloneable<MotorRegenerativePowers>
    {
        /// <summary>
        /// Load cycle duration [s] (including standstill times)
        /// </summary>
        public double LoadCycleDuration { get;}

        /// <summary>
        /// Duty cycle of regenerative operation at the gear output shaft [%]
        /// </summary>
        public double RegenerativeDutyCycle { get; }

        /// <summary>
        /// Mean regenerative power at the gear output shaft [W]
        /// </summary>
        public double MeanRegenerativePower { get; }

        /// <summary>
        /// Max. regenerative power at the gear output shaft during load cycle
        /// (without electrical braking and ramp operations) [W]
        /// </summary>
        public double MaxRegenerativePowerLoad { get; }

        /// <summary>
        /// Max. regenerative power at the gear output shaft during electrical brakings
        /// (electrical braking from maximum speed) [W]
        /// </summary>
        public double? MaxRegenerativePowerBrakingRamp { get; }

        /// <summary>
        /// Constructor sets all properties of the instance
        /// </summary>
        /// <param name="loadCycleDuration">Load cycle duration in seconds</param>
        /// <param name="regenerativeDutyCycle">Regenerative duty cycle in %</param>
        /// <param name="meanRegenerativePower">Mean regenerative power in W</param>
        /// <param name="maxRegenerativePowerLoad">Max. regenerative power during load cycle in W</param>
        /// <param name="maxRegenerativePowerBrakingRamp">Max. regenerative power during braking in W</param>
        public MotorRegenerativePowers(double loadCycleDuration, double regenerativeDutyCycle, double meanRegenerativePower, double maxRegenerativePowerLoad, double? maxRegenerativePowerBrakingRamp)
        {
            LoadCycleDuration = loadCycleDuration;
            RegenerativeDutyCycle = regenerativeDutyCycle;
            MeanRegenerativePower = meanRegenerativePower;
            MaxRegenerativePowerLoad = maxRegenerativePowerLoad;
            MaxRegenerativePowerBrakingRamp = maxRegenerativePowerBrakingRamp;
        }

        /// <summary>
        /// Creates a deep copy of this instance
        /// </summary>
        /// <returns>A deep copy of this instance</returns>
        public MotorRegenerativePowers Clone()
        {
            // All five values are immutable doubles or nullable doubles, so passing them on gives
            // a full independent copy; a new property must be added here as well or the clone
            // silently drops it.
            return new MotorRegenerativePowers(
                LoadCycleDuration,
                RegenerativeDutyCycle,
                MeanRegenerativePower,
                MaxRegenerativePowerLoad,
                MaxRegenerativePowerBrakingRamp);
        }

        /// <summary>
        /// Checks whether <paramref name="obj"/> contains the same values as this instance
        /// </summary>
        /// <param name="obj">The object to check for equality with this instance</param>
        /// <returns>True, if both instances contain the same values, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Same reference is equal at once, which also covers comparing an instance with itself
            // before any tolerance check runs.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A null argument fails this type pattern, so null is never equal and needs no
            // separate check.
            if (!(obj is MotorRegenerativePowers otherMotorRegenerativePowers))
            {
                return false;
            }

            // Values are compared within the numeric tolerance of Significance rather than
            // exactly, so results differing only by rounding count as equal.
            return Significance.Compare.Double.IsEqual(LoadCycleDuration, otherMotorRegenerativePowers.LoadCycleDuration) &&
                   Significance.Compare.Double.IsEqual(RegenerativeDutyCycle, otherMotorRegenerativePowers.RegenerativeDutyCycle) &&
                   Significance.Compare.Double.IsEqual(MeanRegenerativePower, otherMotorRegenerativePowers.MeanRegenerativePower) &&
                   Significance.Compare.Double.IsEqual(MaxRegenerativePowerLoad, otherMotorRegenerativePowers.MaxRegenerativePowerLoad) &&
                   Significance.Compare.Double.IsEqual(MaxRegenerativePowerBrakingRamp, otherMotorRegenerativePowers.MaxRegenerativePowerBrakingRamp);
        }

        /// <summary>
        /// Returns a hash of this instance
        /// </summary>
        /// <returns>The hash of this instance.</returns>
        public override int GetHashCode()
        {
            // The hash uses the exact double values while Equals uses a tolerance, so two
            // instances that are equal within tolerance can still hash differently; avoid relying
            // on this type as a dictionary key.
            return HashCode.Combine(LoadCycleDuration, RegenerativeDutyCycle, MeanRegenerativePower, MaxRegenerativePowerLoad, MaxRegenerativePowerBrakingRamp);
        }
    }
}
