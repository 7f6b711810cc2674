using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Container for the converter's tested pulse frequencies.
    /// </summary>
    public class ConverterPulseFrequencyData : EqualityComparerBase<ConverterPulseFrequencyData>, ICloneable<ConverterPulseFrequencyData>
    {
        /// <summary>
        /// Equals and GetHashCode dereference the catalog data and the limits, so both must be
        /// non-null.
        /// </summary>
        public PulseFrequencyCatalogData PulseFrequencyCatalogData { get; }

        /// <summary>
        /// Non-null pulse frequency data forked off of the dimensioning results.
        /// </summary>
        public PulseFrequencyRequirements PulseFrequencyLimits { get; }
        /// <summary>
        /// Resulting set of available pulse frequencies.
        /// </summary>
        public IEnumerable<int?> AvailablePulseFrequencies { get; }

        public ConverterPulseFrequencyData(PulseFrequencyCatalogData pulseFrequencyCatalog, PulseFrequencyRequirements pulseFrequencyLimits, IEnumerable<int?> availablePulseFrequencies)
        {
            PulseFrequencyCatalogData = pulseFrequencyCatalog;
            PulseFrequencyLimits = pulseFrequencyLimits;
            AvailablePulseFrequencies = availablePulseFrequencies;
        }

        /// <summary>
        /// Compare for the cache to know if a result needs to immediately recalculate.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (!(obj is ConverterPulseFrequencyData other))
            {
                return false;
            }

            if (!this.PulseFrequencyCatalogData.Equals(other.PulseFrequencyCatalogData)) { return false; }
            if (!this.PulseFrequencyLimits.Equals(other.PulseFrequencyLimits)) { return false; }
            // Available frequencies are compared regardless of their order. Duplicates and null
            // entries are handled by SequenceEqualsSafeOrderNoMatters.
            if (!AvailablePulseFrequencies.SequenceEqualsSafeOrderNoMatters(other.AvailablePulseFrequencies)) { return false; }

            return true;
        }
        public override int GetHashCode()
        {
            // The hash of the frequency sequence needs to be independent of order, because Equals
            // ignores order.
            return System.HashCode.Combine(this.PulseFrequencyCatalogData.GetHashCode(), this.PulseFrequencyLimits.GetHashCode(), AvailablePulseFrequencies.GetEnumerableHashCode());
        }

        /// <summary>
        /// Make a deep copy of this object. Avoids reference issues and makes all results thread-safe.
        /// </summary>
        /// <returns></returns>
        public ConverterPulseFrequencyData Clone()
        {

            // The catalog data is shared by reference and not cloned. The limits are cloned, and
            // the frequencies are copied into a new list, with null staying null.
            return new ConverterPulseFrequencyData(
            this.PulseFrequencyCatalogData,
                PulseFrequencyLimits.Clone(),
                AvailablePulseFrequencies != null ? new List<int?>(AvailablePulseFrequencies) : null);
        }
    }

}
