/*
 * Holds three optional limits: two nullable doubles and a nullable count of capacitor modules.
 * They are set through the constructor or the setters. Equality compares the doubles with
 * Compare.Double.IsEqual and the count exactly. Clone copies the three values into a new instance.
 * ISerializable support writes and reads each value under its property name, so the keys in
 * GetObjectData and the deserialization constructor must stay identical.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System.Runtime.Serialization;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.DcLinkCapacitance
{
    [Serializable]
    public sealed class DcLinkCapacitanceSuitabilityLimits : IEquatable<DcLinkCapacitanceSuitabilityLimits>, ICloneable<DcLinkCapacitanceSuitabilityLimits>, ISerializable
    {
        public double? RequiredCapacitanceLimit { get; set; }

        public double? DcLinkCapacitanceLimit { get; set; }

        public int? SelectedCapacitorModulesLimit { get; set; }

        public DcLinkCapacitanceSuitabilityLimits()
        {
        }

        public DcLinkCapacitanceSuitabilityLimits(double? requiredCapacitanceLimit, double? dcLinkCapacitanceLimit, int? selectedCapacitorModulesLimit)
        {
            RequiredCapacitanceLimit = requiredCapacitanceLimit;
            DcLinkCapacitanceLimit = dcLinkCapacitanceLimit;
            SelectedCapacitorModulesLimit = selectedCapacitorModulesLimit;
        }

        /// <summary>
        /// A null `other` gives false. The doubles go through Compare.Double.IsEqual instead of
        /// `==`. The nullable int uses lifted `==`, so two nulls are equal, while null and 3 are
        /// not.
        /// </summary>
        public bool Equals(DcLinkCapacitanceSuitabilityLimits? other) =>
            other is { } && Compare.Double.IsEqual(RequiredCapacitanceLimit, other.RequiredCapacitanceLimit)
                         && Compare.Double.IsEqual(DcLinkCapacitanceLimit, other.DcLinkCapacitanceLimit)
                         && SelectedCapacitorModulesLimit == other.SelectedCapacitorModulesLimit;

        /// <summary>
        /// All three properties are nullable value types, so the clone shares no state with this
        /// instance.
        /// </summary>
        public DcLinkCapacitanceSuitabilityLimits Clone() =>
            new(RequiredCapacitanceLimit, DcLinkCapacitanceLimit, SelectedCapacitorModulesLimit);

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

            // Requires the exact runtime type. A non-null object of any other type yields false
            // before the cast below runs.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DcLinkCapacitanceSuitabilityLimits)obj);
        }

        /// <summary>
        /// Combines the raw stored values, nulls included.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(
                RequiredCapacitanceLimit,
                DcLinkCapacitanceLimit,
                SelectedCapacitorModulesLimit);

        /// <inheritdoc cref="ISerializable.GetObjectData" />
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejects a missing SerializationInfo before anything is written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // Passing the nullable type keeps a null limit as null instead of a number. The
            // deserialization constructor reads back under the same key.
            info.AddValue(nameof(RequiredCapacitanceLimit), RequiredCapacitanceLimit, typeof(double?));
            info.AddValue(nameof(DcLinkCapacitanceLimit), DcLinkCapacitanceLimit, typeof(double?));
            info.AddValue(nameof(SelectedCapacitorModulesLimit), SelectedCapacitorModulesLimit, typeof(int?));
        }

        /// <summary>
        /// For deserialization, via <see cref="ISerializable" />.
        /// </summary>
        public DcLinkCapacitanceSuitabilityLimits(SerializationInfo info, StreamingContext context)
        {
            // GetValue throws SerializationException if a key is absent, so data that lacks any of
            // the three names cannot be read.
            RequiredCapacitanceLimit = (double?)info.GetValue(nameof(RequiredCapacitanceLimit), typeof(double?));
            DcLinkCapacitanceLimit = (double?)info.GetValue(nameof(DcLinkCapacitanceLimit), typeof(double?));
            SelectedCapacitorModulesLimit = (int?)info.GetValue(nameof(SelectedCapacitorModulesLimit), typeof(int?));
        }
    }
}
