/*
 * Bundles two lists of doubles and two doubles into a value object with structural equality.
 * Equals and GetHashCode read the same four fields, so a field added to one must also be added to
 * the other.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    public class PowerDataForBrakingResistorDimensioning : IEquatable<PowerDataForBrakingResistorDimensioning>
    {
        public readonly IList<double> PowerOnMotor;
        public readonly IList<double> PowerOnMotorLoadPoints;
        public readonly double LoadCycleDeltaT;
        public readonly double LoadCycleTotalDuration;

        public PowerDataForBrakingResistorDimensioning(IList<double> powerOnMotor, IList<double> powerOnMotorLoadPoints,
                                                       double loadCycleDeltaT, double loadCycleTotalDuration)
        {
            // The caller's lists are stored as given, not copied, and readonly fixes only the
            // references, so later changes to those lists change this object's equality and hash.
            PowerOnMotor = powerOnMotor;
            PowerOnMotorLoadPoints = powerOnMotorLoadPoints;
            LoadCycleDeltaT = loadCycleDeltaT;
            LoadCycleTotalDuration = loadCycleTotalDuration;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact type match, so an instance of a derived class never equals a
            // base-class instance holding the same data.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PowerDataForBrakingResistorDimensioning) obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(PowerOnMotor.GetEnumerableHashCode(),
                                    PowerOnMotorLoadPoints.GetEnumerableHashCode(),
                                    LoadCycleDeltaT, LoadCycleTotalDuration);
        }

        public bool Equals(PowerDataForBrakingResistorDimensioning other)
        {
            if (other is null)
            {
                return false;
            }

            // double.Equals treats NaN as equal to NaN, unlike ==, so two objects holding NaN
            // timing values still compare equal.
            return PowerOnMotor.SequenceEqualSafe(other.PowerOnMotor) &&
                   PowerOnMotorLoadPoints.SequenceEqualSafe(other.PowerOnMotorLoadPoints) &&
                   LoadCycleDeltaT.Equals(other.LoadCycleDeltaT) &&
                   LoadCycleTotalDuration.Equals(other.LoadCycleTotalDuration);
        }
    }
}
