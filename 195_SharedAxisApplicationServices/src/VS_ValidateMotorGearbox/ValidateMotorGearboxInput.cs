namespace Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox
{
    using Shared.Axis.DomainServices.Interfaces;
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Siemens.Sizer.Significance;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines the <see cref="ValidateMotorGearboxInput" />.
    /// </summary>
    public class ValidateMotorGearboxInput : EqualityComparerBase<ValidateMotorGearboxInput>, ICloneable<ValidateMotorGearboxInput>
    {
        /// <summary>
        /// Gets the TensionTorque.
        /// </summary>
        public SZDouble? TensionTorque { get; }

        /// <summary>
        /// Gets the MotorData
        /// </summary>
        public IEnumerable<IMotorDataForLoadDistribution> MotorData { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorGearboxInput"/> class.
        /// </summary>
        /// <param name="motorData">The motorData<see cref="IEnumerable{IMotorDataForLoadDistribution}"/>.</param>
        /// <param name="tensionTorque">The tensionTorque<see cref="SZDouble?"/>.</param>
        public ValidateMotorGearboxInput(IEnumerable<IMotorDataForLoadDistribution> motorData, SZDouble? tensionTorque)
        {
            TensionTorque = tensionTorque;
            // Copied to an array so the input keeps a fixed snapshot and later changes to the
            // caller's sequence do not alter Equals or GetHashCode.
            MotorData = motorData.ToArray();
        }

        /// <summary>
        /// The Equals.
        /// </summary>
        /// <param name="obj">The obj<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Motor order matters: the same motors in another order are not equal.
            return obj is ValidateMotorGearboxInput input &&
                   MotorData.SequenceEqualSafe(input.MotorData) &&
                   TensionTorque == input.TensionTorque;
        }

        /// <summary>
        /// The GetHashCode.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public override int GetHashCode()
        {
            // Hash built from the sequence content, matching the sequence comparison in Equals.
            return HashCode.Combine(MotorData.GetEnumerableHashCode(), TensionTorque);
        }

        /// <summary>
        /// The Clone.
        /// </summary>
        /// <returns>The <see cref="ValidateMotorGearboxInput"/>.</returns>
        public ValidateMotorGearboxInput Clone()
        {
            // Motors are cloned item by item, so the copy shares no motor objects.
            return new ValidateMotorGearboxInput(MotorData.CloneEnumerable(), TensionTorque);
        }
    }
}
