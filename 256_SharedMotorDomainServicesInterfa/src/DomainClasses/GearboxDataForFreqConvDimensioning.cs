/*
 * Same shape as the adapter data plus a gear Ratio: Inertia and Efficiency are SZDouble values,
 * Ratio a plain double, all three set once in the constructor and compared with Double.IsEqual.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses
{
    public class GearboxDataForFreqConvDimensioning
    {
        public SZDouble Inertia { get; }
        public SZDouble Efficiency { get; }
        public double Ratio { get; }

        public GearboxDataForFreqConvDimensioning(SZDouble inertia, SZDouble efficiency, double ratio)
        {
            Inertia = inertia;
            Efficiency = efficiency;
            Ratio = ratio;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is GearboxDataForFreqConvDimensioning other))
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

            // Ratio is a plain double yet goes through the same Double.IsEqual check as the
            // SZDouble members.
            if (!Double.IsEqual(Ratio, other.Ratio))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Adds the three hashes; since a sum ignores order, values swapped between members
            // hash alike.
            return 0 + Inertia.Value.GetHashCode() + Efficiency.Value.GetHashCode() + Ratio.GetHashCode();
        }
    }
}
