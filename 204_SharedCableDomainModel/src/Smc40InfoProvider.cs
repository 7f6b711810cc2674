/*
 * Tracks two private, immutable counts: slot 1 usage and slot 2 usage. Adding never changes an
 * existing instance; CreateFromAndAddSmc40 instead returns a new one with one count raised.
 * Callers read the state through the free slot-2 count and the slot-2-greater check. Equality and
 * the hash code cover both counts.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.DomainModel
{
    public sealed class Smc40InfoProvider : EqualityComparerBase<Smc40InfoProvider>, ISmc40InfoProvider, Shared.Common.DomainModel.ICloneable<ISmc40InfoProvider>
    {
        private int NumberOfSlot1Used { get; }

        private int NumberOfSlot2Used { get; }

        public Smc40InfoProvider(int numberOfSlot1Used,
                                 int numberOfSlot2Used)
        {
            NumberOfSlot1Used = numberOfSlot1Used;
            NumberOfSlot2Used = numberOfSlot2Used;
        }

        public static Smc40InfoProvider CreateFromAndAddSmc40(
            Smc40InfoProvider smcInfoSource,
            bool secondSlotUsed)
        {
            // Raises exactly one count: secondSlotUsed true adds one to slot 2 and false adds one
            // to slot 1. Starting from (2, 1) with true, the result is (2, 2).
            return new Smc40InfoProvider(
                smcInfoSource.NumberOfSlot1Used + (secondSlotUsed ? 0 : 1),
                smcInfoSource.NumberOfSlot2Used + (secondSlotUsed ? 1 : 0));
        }

        public int GetNumberFreeSlots2()
        {
            // Free slot-2 positions are slot-1 usage minus slot-2 usage, floored at zero: (3, 1)
            // gives 2, and (3, 4) gives 0.
            if (NumberOfSlot2Used > NumberOfSlot1Used)
                return 0;
            return NumberOfSlot1Used - NumberOfSlot2Used;
        }

        public bool IsSlot2UsageGreater()
        {
            return NumberOfSlot2Used > NumberOfSlot1Used;
        }

        public ISmc40InfoProvider Clone()
        {
            return new Smc40InfoProvider(NumberOfSlot1Used, NumberOfSlot2Used);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            if (obj.GetType() != GetType()) return false;

            return Equals((Smc40InfoProvider) obj);
        }

        private bool Equals(Smc40InfoProvider other)
        {
            if (NumberOfSlot1Used != other.NumberOfSlot1Used)
                return false;

            if (NumberOfSlot2Used != other.NumberOfSlot2Used)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                NumberOfSlot1Used,
                NumberOfSlot2Used);
        }
    }
}
