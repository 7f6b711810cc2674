/*
 * Gathers four order numbers, ConverterOrPM, CU, brake relay and Vpm, that are validated together
 * as an option combination. OrderNumbers hands them over as one sequence through
 * IOrderNumbersForOptionCombinationValidation. Clone copies the four strings, and Equals and
 * GetHashCode compare them one by one.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.Interfaces;
using System.Collections.Generic;

namespace Shared.Converter.DomainServices.Interfaces.FrequencyConverter
{
    public class OrderNumbersForOptionCombinationValidation :
        EqualityComparerBase<OrderNumbersForOptionCombinationValidation>, ICloneable<OrderNumbersForOptionCombinationValidation>,
        IOrderNumbersForOptionCombinationValidation

    {
        public string ConverterOrPMOrderNumber { get; }

        public string CUOrderNumber { get; }

        public string BrakeRelayOrderNumber { get; }

        public string VpmOrderNumber { get; }

        /// <summary>
        /// An iterator: nothing is computed until enumeration, and each enumeration rereads the
        /// four properties. Null or empty entries are skipped and the rest come out in a fixed
        /// order with duplicates kept, e.g. arguments ("A", "", null, "B") yield "A" then "B".
        /// </summary>
        public IEnumerable<string> OrderNumbers
        {
            get
            {
                if (!string.IsNullOrEmpty(ConverterOrPMOrderNumber))
                {
                    yield return ConverterOrPMOrderNumber;
                }

                if (!string.IsNullOrEmpty(CUOrderNumber))
                {
                    yield return CUOrderNumber;
                }

                if (!string.IsNullOrEmpty(BrakeRelayOrderNumber))
                {
                    yield return BrakeRelayOrderNumber;
                }

                if (!string.IsNullOrEmpty(VpmOrderNumber))
                {
                    yield return VpmOrderNumber;
                }
            }
        }

        public OrderNumbersForOptionCombinationValidation(string converterOrPmOrderNumber, string cuOrderNumber,
            string brakeRelayOrderNumber, string vpmOrderNumber)
        {
            ConverterOrPMOrderNumber = converterOrPmOrderNumber;
            CUOrderNumber = cuOrderNumber;
            BrakeRelayOrderNumber = brakeRelayOrderNumber;
            VpmOrderNumber = vpmOrderNumber;
        }

        /// <summary>
        /// Strings are immutable, so passing the same references gives a copy that behaves
        /// independently.
        /// </summary>
        public OrderNumbersForOptionCombinationValidation Clone()
        {
            return new OrderNumbersForOptionCombinationValidation(ConverterOrPMOrderNumber, CUOrderNumber,
                BrakeRelayOrderNumber, VpmOrderNumber);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is OrderNumbersForOptionCombinationValidation other))
            {
                return false;
            }

            // Ordinal, case-sensitive comparison per field; null and empty strings differ here
            // even though OrderNumbers skips both, so two instances can enumerate the same numbers
            // and still be unequal.
            return string.Equals(ConverterOrPMOrderNumber, other.ConverterOrPMOrderNumber) &&
                   string.Equals(CUOrderNumber, other.CUOrderNumber) &&
                   string.Equals(BrakeRelayOrderNumber, other.BrakeRelayOrderNumber) &&
                   string.Equals(VpmOrderNumber, other.VpmOrderNumber);
        }

        public override int GetHashCode() => HashCode.Combine(ConverterOrPMOrderNumber, CUOrderNumber,
            BrakeRelayOrderNumber, VpmOrderNumber);
    }
}
