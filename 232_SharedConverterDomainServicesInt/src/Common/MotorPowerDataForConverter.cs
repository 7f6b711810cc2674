/*
 * Holds two lists of power values on the motor and an optional electrical brake peak power for
 * converter dimensioning. The lists are kept by reference, and Clone copies them into new List
 * instances. Equality compares both lists element by element with SequenceEqualSafe, plus the peak
 * power.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class MotorPowerDataForConverter : EqualityComparerBase<MotorPowerDataForConverter>,
                                                                  ICloneable<MotorPowerDataForConverter>
    {
        /// <summary>
        /// The constructor stores the lists passed in, so the caller can still reach the same list
        /// objects.
        /// </summary>
        public IList<Double> PowerOnMotor { get; private set; }
        public IList<Double> PowerOnMotorLoadPoints { get; private set; }
        public Double? ElectricalBrakePeakPower { get; private set; }

        public MotorPowerDataForConverter(IList<Double> powerOnMotor,
                                                 IList<Double> powerOnMotorLoadPoints,
                                                  Double? electricalBrakePeakPower)
        {
            this.PowerOnMotor = powerOnMotor;
            this.PowerOnMotorLoadPoints = powerOnMotorLoadPoints;
            this.ElectricalBrakePeakPower = electricalBrakePeakPower;
        }

        public MotorPowerDataForConverter Clone()
        {
            // A null list stays null in the copy; a non-null list becomes a new List with the same
            // elements, so later changes to the original do not show in the clone.
            return new MotorPowerDataForConverter(PowerOnMotor != null ? new List<Double>(PowerOnMotor) : null,
                                                PowerOnMotorLoadPoints != null ? new List<Double>(PowerOnMotorLoadPoints) : null,
                                                ElectricalBrakePeakPower);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not MotorPowerDataForConverter freqConvPower)
                return false;

            if (!this.PowerOnMotor.SequenceEqualSafe(freqConvPower.PowerOnMotor))
                return false;

            if (!this.PowerOnMotorLoadPoints.SequenceEqualSafe(freqConvPower.PowerOnMotorLoadPoints))
                return false;

            // Nullable Equals: two nulls match, null and a value do not, and two values must be
            // equal by Double.Equals.
            if (!this.ElectricalBrakePeakPower.Equals(freqConvPower.ElectricalBrakePeakPower))
                return false;

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(this.PowerOnMotor.GetEnumerableHashCode(),
                                                              this.PowerOnMotorLoadPoints.GetEnumerableHashCode(),

                                                              this.ElectricalBrakePeakPower);
    }
}
