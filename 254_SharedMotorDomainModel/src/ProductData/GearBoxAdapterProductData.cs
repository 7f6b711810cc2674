/*
 * Bundles an adapter's general data, mechanical data and list of motor matching records into one
 * product record, and compares two records by value. Equals delegates the two parts to their own
 * Equals through the default comparer and compares the matching lists as multisets, so order does
 * not matter but repeated entries do. GetHashCode sums the parts' hashes, so it too is unaffected
 * by list order.
 */
using System.Diagnostics;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductData
{
    /// <summary>
    /// The debugger labels each record with its general data Id.
    /// </summary>
    [DebuggerDisplay("{GeneralData.Id}")]
    public class GearBoxAdapterProductData : EqualityComparerBase<GearBoxAdapterProductData>
    {
        public GearBoxAdapterGeneralData GeneralData { get; }
        public GearBoxAdapterMechanicalData MechanicalData { get; }
        public List<GearBoxAdapterMatchingData> MatchingData { get; }

        public GearBoxAdapterProductData(GearBoxAdapterGeneralData generalData, GearBoxAdapterMechanicalData mechanicalData, List<GearBoxAdapterMatchingData> matchingData)
        {
            this.GeneralData = generalData;
            this.MechanicalData = mechanicalData;
            this.MatchingData = matchingData;
        }

        public override bool Equals(object? obj)
        {
            if (this == obj) return true;
            if (!(obj is GearBoxAdapterProductData other)) return false;

            // The default comparer accepts a null on either side, so two null parts count as equal
            // and one null part makes the records differ.
            if (!EqualityComparer<GearBoxAdapterGeneralData>.Default.Equals(this.GeneralData, other.GeneralData)) return false;
            if (!EqualityComparer<GearBoxAdapterMechanicalData>.Default.Equals(this.MechanicalData, other.MechanicalData)) return false;

            if (this.MatchingData != null)
            {
                if (other.MatchingData == null) return false;
                // With equal lengths, matching the count of each entry of this list in both lists
                // is enough: for [A, A, B] against [A, B, B], A occurs 2 times against 1 and the
                // lists differ.
                if (this.MatchingData.Count != other.MatchingData.Count) return false;
                foreach (var entry in this.MatchingData)
                {
                    // Each entry triggers two full scans of the lists, so the cost grows with the
                    // square of the list length.
                    if (this.MatchingData.Count(m => m.Equals(entry)) != other.MatchingData.Count(m => m.Equals(entry))) return false;
                }
            }
            else if (other.MatchingData != null) return false;
            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = 0;
            if (this.GeneralData != null)
                hashCode += this.GeneralData.GetHashCode();
            if (this.MechanicalData != null)
                hashCode += this.MechanicalData.GetHashCode();
            if (this.MatchingData != null)
            {
                foreach (var entry in this.MatchingData)
                {
                    // Null entries are skipped, and because addition ignores order, lists holding
                    // the same entries in any order give the same hash.
                    if (entry != null)
                        hashCode += entry.GetHashCode();
                }
            }
            return hashCode;
        }
    }
}
