using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.DomainServices
{
    /// <summary>This class holds the number of smc-10/20/30 sensor modules, which were selected in the cabinet configurator.</summary>
    public class SelectedCabinetOptionSmcProperties : EqualityComparerBase<SelectedCabinetOptionSmcProperties>, ICloneable<SelectedCabinetOptionSmcProperties>
    {
        /// <summary>Gets the count of smc 10 modules selected in the cabinet configurator.</summary>
        public int Smc10Count { get; }

        /// <summary>Gets the count of smc 20 modules selected in the cabinet configurator.</summary>
        public int Smc20Count { get; }

        /// <summary>Gets the count of smc 30 modules selected in the cabinet configurator.</summary>
        public int Smc30Count { get; }

        /// <summary>Initializes an instance of <see cref="SelectedCabinetOptionSmcProperties"/>.</summary>
        /// <param name="smc10Count">Count of smc 10 modules selected in the cabinet configurator.</param>
        /// <param name="smc20Count">Count of smc 20 modules selected in the cabinet configurator.</param>
        /// <param name="smc30Count">Count of smc 30 modules selected in the cabinet configurator.</param>
        public SelectedCabinetOptionSmcProperties(int smc10Count, int smc20Count, int smc30Count)
        {
            // Counts are stored as given, with no range check, so negative values are kept.
            Smc10Count = smc10Count;
            Smc20Count = smc20Count;
            Smc30Count = smc30Count;
        }

        /// <summary>Creates a (shallow) copy of this instance.</summary>
        public SelectedCabinetOptionSmcProperties Clone()
        {
            // All state is three ints, so this copy shares nothing with the original.
            return new SelectedCabinetOptionSmcProperties(Smc10Count, Smc20Count, Smc30Count);
        }

        /// <summary>Determines whether two objects are the same.
        /// <para/>Tests if two items have the same values in all public fields and properties.</summary>
        public override bool Equals(object obj)
        {
            // Equality compares only the three counts; the type check below uses "as", so a
            // derived instance with equal counts also compares equal.
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj == null) { return false; }
            SelectedCabinetOptionSmcProperties other = obj as SelectedCabinetOptionSmcProperties;
            if (other == null) { return false; }

            if (!Smc10Count.Equals(other.Smc10Count)) { return false; }
            if (!Smc20Count.Equals(other.Smc20Count)) { return false; }
            if (!Smc30Count.Equals(other.Smc30Count)) { return false; }
            return true;
        }

        /// <summary>Serves as the default hash function.</summary>
        public override int GetHashCode()
        {
            // Hashes the same three counts that Equals compares, so equal instances always get the
            // same hash.
            return HashCode.Combine(Smc10Count, Smc20Count, Smc30Count);
        }
    }
}
