/*
 * Holds, unchanged after construction, the inputs for dimensioning a frequency converter's braking
 * resistor: resistor, chopper and power data, optional peak brake power, a validation type and two
 * configuration flags. Every value is set once by the constructor and exposed through get-only
 * properties. Equality and hashing both cover all seven members, so instances can serve as value
 * keys or be compared for change detection.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    public class FreqConvBrakingResistorDimensioningData : IEquatable<FreqConvBrakingResistorDimensioningData>
    {
        public BrakingResistorData BrakingResistorData { get; }
        public BrakingChopperData BrakingChopperData { get; }
        public PowerDataForBrakingResistorDimensioning PowerDataForBrakingResistorDimensioning { get; }
        public double? ElectricalBrakePeakPower { get; }
        public BrakingResistorValidationType BrakingResistorValidationType { get; }
        public bool IsBrakeResistorConfigured { get; }
        public bool IsCustomBrakingResistorSelected { get; }

        /// <summary>
        /// Stores each argument exactly as passed, with no null checks or validation.
        /// </summary>
        public FreqConvBrakingResistorDimensioningData(BrakingResistorData brakingResistorData,
            BrakingChopperData brakingChopperData, PowerDataForBrakingResistorDimensioning powerDataForBrakingResistorDimensioning, double? electricalBrakePeakPower,
            BrakingResistorValidationType brakingResistorValidationType, bool isBrakeResistorConfigured, bool isCustomBrakingResistorSelected)
        {
            BrakingResistorData = brakingResistorData;
            BrakingChopperData = brakingChopperData;
            PowerDataForBrakingResistorDimensioning = powerDataForBrakingResistorDimensioning;
            ElectricalBrakePeakPower = electricalBrakePeakPower;
            BrakingResistorValidationType = brakingResistorValidationType;
            IsBrakeResistorConfigured = isBrakeResistorConfigured;
            IsCustomBrakingResistorSelected = isCustomBrakingResistorSelected;
        }

        public bool Equals(FreqConvBrakingResistorDimensioningData other)
        {
            // Compares all seven members; the three data objects use ObjectsEqual instead of ==,
            // and the nullable peak power uses Nullable.Equals, so two nulls match and null never
            // matches a number.
            return other != null
                   && BrakingResistorData.ObjectsEqual(other.BrakingResistorData)
                   && BrakingChopperData.ObjectsEqual(other.BrakingChopperData)
                   && PowerDataForBrakingResistorDimensioning.ObjectsEqual(other.PowerDataForBrakingResistorDimensioning) 
                   && Nullable.Equals(ElectricalBrakePeakPower, other.ElectricalBrakePeakPower)
                   && BrakingResistorValidationType == other.BrakingResistorValidationType
                   && IsBrakeResistorConfigured == other.IsBrakeResistorConfigured
                   && IsCustomBrakingResistorSelected == other.IsCustomBrakingResistorSelected;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a derived-class instance never equals a base instance
            // even with equal members, which keeps Equals symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((FreqConvBrakingResistorDimensioningData)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same seven members that Equals compares; a property added to one must be
            // added to the other.
            return HashCode.Combine(BrakingResistorData, BrakingChopperData, PowerDataForBrakingResistorDimensioning, ElectricalBrakePeakPower,
                BrakingResistorValidationType, IsBrakeResistorConfigured, IsCustomBrakingResistorSelected);
        }
    }
}
