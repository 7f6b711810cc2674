namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// This class allows to uniquely fetch or uniquely store values associated with some specific combination of a motor series and a gearbox series in a dictionary.
    /// </summary>
    public sealed class MotorGearboxSeriesIdCombination
    {
        /// <summary>
        /// Creates a new instance for the given motor and gearbox series.
        /// </summary>
        public MotorGearboxSeriesIdCombination(int motorSeriesId, int gearboxSeriesId)
        {
            // Both ids are fixed after construction, so the hash stays stable while the instance
            // is a dictionary key.
            MotorSeriesId = motorSeriesId;
            GearboxSeriesId = gearboxSeriesId;
        }

        /// <summary>
        /// The item id of the motor series.
        /// </summary>
        public int MotorSeriesId
        {
            get;
        }

        /// <summary>
        /// The series id of the gearbox series.
        /// </summary>
        public int GearboxSeriesId
        {
            get;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public bool Equals(MotorGearboxSeriesIdCombination other)
        {
            if (other is null) return false;

            // == is not overloaded, so this is a reference check only.
            if (this == other) return true;

            // Example from GetHashCode: ids (1, 2) hash to 1 * 397 ^ 2 = 399.
            return MotorSeriesId == other.MotorSeriesId && GearboxSeriesId == other.GearboxSeriesId;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;

            if (this == obj) return true;

            // Requires the exact runtime type, so instances of different types never compare
            // equal.
            if (obj.GetType() != GetType()) return false;

            return Equals((MotorGearboxSeriesIdCombination)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() => MotorSeriesId * 397 ^ GearboxSeriesId;
    }
}
