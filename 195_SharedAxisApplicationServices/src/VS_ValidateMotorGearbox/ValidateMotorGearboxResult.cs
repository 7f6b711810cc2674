using Shared.Common.DomainModel;
using System;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox
{
    /// <summary>
    /// Defines the <see cref="ValidateMotorGearboxResult" />.
    /// </summary>
    public class ValidateMotorGearboxResult : ICloneable<ValidateMotorGearboxResult>
    {
        /// <summary>
        /// Gets a value indicating whether GearboxIsDifferent.
        /// </summary>
        public bool GearboxIsDifferent { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorGearboxResult"/> class.
        /// </summary>
        /// <param name="gearboxIsDifferent">The gearboxIsDifferent<see cref="bool"/>.</param>
        public ValidateMotorGearboxResult(bool gearboxIsDifferent)
        {
            // True only when motors carry more than one gearbox and the tension torque is nonzero.
            GearboxIsDifferent = gearboxIsDifferent;
        }

        /// <summary>
        /// Clones the data in a new object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public ValidateMotorGearboxResult Clone()
        {
            return new ValidateMotorGearboxResult(GearboxIsDifferent);
        }

        /// <summary>
        /// The GetHashCode.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public override int GetHashCode()
        {
            // Uses the one field compared in Equals.
            return HashCode.Combine(GearboxIsDifferent);
        }

        /// <summary>
        /// The Equals.
        /// </summary>
        /// <param name="obj">The obj<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not ValidateMotorGearboxResult other)
                return false;

            return GearboxIsDifferent == other.GearboxIsDifferent;
        }
    }
}
