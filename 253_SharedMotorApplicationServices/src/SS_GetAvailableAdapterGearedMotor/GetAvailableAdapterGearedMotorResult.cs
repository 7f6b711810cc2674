/*
 * Holds the outcome of the adapter geared-motor search: six alternatives to the selected motor,
 * one step up and one step down in each of gear ratio, gearbox size and motor size. Any slot may
 * be null. The service job fills all six with null when a lookup it needs comes back empty.
 * Equality, hashing and cloning all cover the same six slots.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using System;
namespace Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor
{
    public class GetAvailableAdapterGearedMotorResult : EqualityComparerBase<GetAvailableAdapterGearedMotorResult>, ICloneable<GetAvailableAdapterGearedMotorResult>
    {
        /// <summary>
        /// Filled from the optimizer's AlternativeWithHigherGearboxRatio; the Previous counterpart
        /// takes the lower ratio. The gearbox and motor pairs follow the same mapping: Next is
        /// bigger and Previous is smaller.
        /// </summary>
        public AlternativeAdapterGearedMotor NextGearRatioAlternativeMotor { get; }
        public AlternativeAdapterGearedMotor PreviousGearRatioAlternativeMotor { get; }
        public AlternativeAdapterGearedMotor NextGearBoxSizeAlternativeMotor { get; }
        public AlternativeAdapterGearedMotor PreviousGearBoxSizeAlternativeMotor { get; }
        public AlternativeAdapterGearedMotor NextMotorSizeAlternativeMotor { get; }
        public AlternativeAdapterGearedMotor PreviousMotorSizeAlternativeMotor { get; }
        public GetAvailableAdapterGearedMotorResult(AlternativeAdapterGearedMotor nextGearRatioAlternativeMotor,
                                                    AlternativeAdapterGearedMotor previousGearRatioAlternativeMotor,
                                                    AlternativeAdapterGearedMotor nextGearBoxSizeAlternativeMotor,
                                                    AlternativeAdapterGearedMotor previousGearBoxSizeAlternativeMotor,
                                                    AlternativeAdapterGearedMotor nextMotorSizeAlternativeMotor,
                                                    AlternativeAdapterGearedMotor previousMotorSizeAlternativeMotor)
        {
            NextGearRatioAlternativeMotor = nextGearRatioAlternativeMotor;
            PreviousGearRatioAlternativeMotor = previousGearRatioAlternativeMotor;
            NextGearBoxSizeAlternativeMotor = nextGearBoxSizeAlternativeMotor;
            PreviousGearBoxSizeAlternativeMotor = previousGearBoxSizeAlternativeMotor;
            NextMotorSizeAlternativeMotor = nextMotorSizeAlternativeMotor;
            PreviousMotorSizeAlternativeMotor = previousMotorSizeAlternativeMotor;
        }
        /// <summary>
        /// A shallow copy: the new result refers to the same six alternative instances as this one,
        /// so any change to an alternative is seen through both.
        /// </summary>
        public GetAvailableAdapterGearedMotorResult Clone()
        {
            return new GetAvailableAdapterGearedMotorResult(NextGearRatioAlternativeMotor, PreviousGearRatioAlternativeMotor, NextGearBoxSizeAlternativeMotor, PreviousGearBoxSizeAlternativeMotor, NextMotorSizeAlternativeMotor, PreviousMotorSizeAlternativeMotor);
        }
        public override bool Equals(object obj)
        {
            // Same-reference short cut; after it the slots are compared one by one, stopping at
            // the first mismatch.
            if (this == obj)
                return true;
            var other = obj as GetAvailableAdapterGearedMotorResult;
            if (other is null)
                return false;
            // Static object.Equals lets either side be null; two null slots count as equal.
            if (!Equals(NextGearRatioAlternativeMotor, other.NextGearRatioAlternativeMotor))
                return false;
            if (!Equals(PreviousGearRatioAlternativeMotor, other.PreviousGearRatioAlternativeMotor))
                return false;
            if (!Equals(NextGearBoxSizeAlternativeMotor, other.NextGearBoxSizeAlternativeMotor))
                return false;
            if (!Equals(PreviousGearBoxSizeAlternativeMotor, other.PreviousGearBoxSizeAlternativeMotor))
                return false;
            if (!Equals(NextMotorSizeAlternativeMotor, other.NextMotorSizeAlternativeMotor))
                return false;
            if (!Equals(PreviousMotorSizeAlternativeMotor, other.PreviousMotorSizeAlternativeMotor))
                return false;
            return true;
        }
        public override int GetHashCode()
        {
            // Hashes the same six slots that Equals compares; HashCode.Combine accepts null
            // members.
            return HashCode.Combine(NextGearRatioAlternativeMotor, PreviousGearRatioAlternativeMotor, NextGearBoxSizeAlternativeMotor, PreviousGearBoxSizeAlternativeMotor, NextMotorSizeAlternativeMotor, PreviousMotorSizeAlternativeMotor);
        }
    }
}
