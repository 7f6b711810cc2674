/*
 * Holds three optional values: two nullable doubles and a nullable count of capacitor modules. The
 * class mirrors the limits type field for field. Clone copies the values, and equality compares
 * the doubles with Compare.Double.IsEqual and the count with `==`. Serialization stores each value
 * under its property name, and the deserialization constructor reads the same keys back.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System.Runtime.Serialization;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel.DcLinkCapacitance
{
    [Serializable]
    public sealed class DcLinkCapacitanceSuitabilityValues : IEquatable<DcLinkCapacitanceSuitabilityValues>, ICloneable<DcLinkCapacitanceSuitabilityValues>, ISerializable
    {
        public double? RequiredCapacitance { get; set; }

        public double? DcLinkCapacitance { get; set; }

        public int? SelectedCapacitorModules { get; set; }

        public DcLinkCapacitanceSuitabilityValues()
        {
        }

        public DcLinkCapacitanceSuitabilityValues(double? requiredCapacitance, double? dcLinkCapacitance, int? selectedCapacitorModules)
        {
            RequiredCapacitance = requiredCapacitance;
            DcLinkCapacitance = dcLinkCapacitance;
            SelectedCapacitorModules = selectedCapacitorModules;
        }

        /// <summary>
        /// Only nullable value types are copied, so a change to the clone never reaches the
        /// original.
        /// </summary>
        public DcLinkCapacitanceSuitabilityValues Clone() =>
            new(RequiredCapacitance, DcLinkCapacitance, SelectedCapacitorModules);

        /// <summary>
        /// Returns false for a null `other`. With both counts null the int comparison is true,
        /// while null against 2 is false.
        /// </summary>
        public bool Equals(DcLinkCapacitanceSuitabilityValues? other) =>
            other is { } && Compare.Double.IsEqual(RequiredCapacitance, other.RequiredCapacitance)
                         && Compare.Double.IsEqual(DcLinkCapacitance, other.DcLinkCapacitance)
                         && SelectedCapacitorModules == other.SelectedCapacitorModules;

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

            // Exact type match is required, and only then is the cast to this class made.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DcLinkCapacitanceSuitabilityValues)obj);
        }

        public override int GetHashCode()
            => HashCode.Combine(RequiredCapacitance, DcLinkCapacitance, SelectedCapacitorModules);

        /// <inheritdoc cref="ISerializable.GetObjectData" />
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Throws on a null SerializationInfo, so nothing is partly written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The key is the property name, and the declared nullable type lets a null value
            // round-trip as null.
            info.AddValue(nameof(RequiredCapacitance), RequiredCapacitance, typeof(double?));
            info.AddValue(nameof(DcLinkCapacitance), DcLinkCapacitance, typeof(double?));
            info.AddValue(nameof(SelectedCapacitorModules), SelectedCapacitorModules, typeof(int?));
        }

        /// <summary>
        /// For deserialization, via <see cref="ISerializable" />.
        /// </summary>
        public DcLinkCapacitanceSuitabilityValues(SerializationInfo info, StreamingContext context)
        {
            // Each key written in GetObjectData is read back and cast to its nullable type. A
            // renamed property breaks reading of data that was stored earlier.
            RequiredCapacitance = (double?)info.GetValue(nameof(RequiredCapacitance), typeof(double?));
            DcLinkCapacitance = (double?)info.GetValue(nameof(DcLinkCapacitance), typeof(double?));
            SelectedCapacitorModules = (int?)info.GetValue(nameof(SelectedCapacitorModules), typeof(int?));
        }
    }
}
