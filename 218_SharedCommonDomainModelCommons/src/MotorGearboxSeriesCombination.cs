namespace Shared.Common.DomainModel.Commons
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Class to store motor Gearbox combination.
    /// </summary>
    [Serializable]
    public sealed class MotorGearboxSeriesCombination : IEquatable<MotorGearboxSeriesCombination>, ICloneable<MotorGearboxSeriesCombination>, ISerializable
    {
        /// <summary>
        /// Gets Motor Series Name
        /// </summary>
        public string MotorSeriesName { get; }

        /// <summary>
        /// Gets Motor Series ID
        /// </summary>
        public int MotorSeriesId { get; }

        /// <summary>
        /// Gets Gearbox Series Name
        /// </summary>
        public string GearboxSeriesName { get; }

        /// <summary>
        /// Gets Gearbox Series ID
        /// </summary>
        public int GearboxSeriesId { get; }

        /// <summary>
        /// Uses the same placeholder ids, -8 and -9, as the converter series default.
        /// </summary>
        public static MotorGearboxSeriesCombination GetDefaultCombinations() => new(string.Empty, -8, string.Empty, -9);

        /// <summary>
        /// Names are not checked. They must be non-null for GetHashCode and GetObjectData to work.
        /// </summary>
        public MotorGearboxSeriesCombination(string motorSeriesName, int motorSeriesId, string gbSeriesName, int gbSeriesId)
        {
            MotorSeriesName = motorSeriesName;
            MotorSeriesId = motorSeriesId;
            GearboxSeriesName = gbSeriesName;
            GearboxSeriesId = gbSeriesId;
        }

        /// <summary>
        /// The keys must match those written in GetObjectData.
        /// </summary>
        private MotorGearboxSeriesCombination(SerializationInfo info, StreamingContext context) : this(info.GetString("MotorSeriesName"), info.GetInt32("MotorSeriesId"), info.GetString("GearboxSeriesName"), info.GetInt32("GearboxSeriesId"))
        {
        }

        /// <summary>
        /// Creates a copy of this MotorGearboxSeriesCombination
        /// </summary>
        /// <returns> new instance of MotorGearboxSeriesCombination</returns>
        public MotorGearboxSeriesCombination Clone()
            => new(MotorSeriesName, MotorSeriesId, GearboxSeriesName, GearboxSeriesId);

        /// <summary>
        /// Check for equality
        /// </summary>
        /// <param name="other"> to be compared</param>
        /// <returns>true if both are equal</returns>
        public bool Equals(MotorGearboxSeriesCombination other) => other is not null && MotorSeriesName == other.MotorSeriesName && MotorSeriesId == other.MotorSeriesId && GearboxSeriesName == other.GearboxSeriesName && GearboxSeriesId == other.GearboxSeriesId;

        /// <summary>
        /// Check for equality
        /// </summary>
        /// <param name="obj"> to be compared</param>
        /// <returns>true if both are equal</returns>
        public override bool Equals(object obj) => Equals(obj as MotorGearboxSeriesCombination);

        /// <summary>
        /// A plain sum, so swapping equal-typed values gives the same hash and only Equals tells
        /// them apart. String hashes are randomized per process, so do not persist this value.
        /// </summary>
        public override int GetHashCode() => 13530774 + MotorSeriesName.GetHashCode() + MotorSeriesId.GetHashCode() + GearboxSeriesName.GetHashCode() + GearboxSeriesId.GetHashCode();

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The type is taken from each name at runtime, so a null name cannot be serialized.
            info.AddValue("MotorSeriesName", MotorSeriesName, MotorSeriesName.GetType());
            info.AddValue("MotorSeriesId", MotorSeriesId, MotorSeriesId.GetType());
            info.AddValue("GearboxSeriesName", GearboxSeriesName, GearboxSeriesName.GetType());
            info.AddValue("GearboxSeriesId", GearboxSeriesId, GearboxSeriesId.GetType());
        }
    }
}
