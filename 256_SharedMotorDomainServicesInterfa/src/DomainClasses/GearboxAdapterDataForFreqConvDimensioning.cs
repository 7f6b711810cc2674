/*
 * Carries the inertia and efficiency of a gearbox adapter as values fixed at construction,
 * compared through Double.IsEqual from the Compare namespace rather than by exact equality.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses
{
    public class GearboxAdapterDataForFreqConvDimensioning
    {
        public SZDouble Inertia { get; }
        public SZDouble Efficiency { get; }

        public GearboxAdapterDataForFreqConvDimensioning(SZDouble inertia, SZDouble efficiency)
        {
            Inertia = inertia;
            Efficiency = efficiency;
        }

        public override bool Equals(object obj)
        {
            // The type check sends null and other types to false, then a same-reference shortcut
            // skips the value comparisons.
            if (!(obj is GearboxAdapterDataForFreqConvDimensioning other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (!Double.IsEqual(Inertia, other.Inertia))
            {
                return false;
            }

            if (!Double.IsEqual(Efficiency, other.Efficiency))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Sums the hashes of the raw Value of both figures; the leading 0 is only a starting
            // term.
            return 0 + Inertia.Value.GetHashCode() + Efficiency.Value.GetHashCode();
        }
    }
}
