/*
 * Holds a linear motor's primary and secondary masses as two doubles. Clone copies both values,
 * Equals compares each mass through the tolerance helper, and GetHashCode combines both raw
 * values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.LinearMotor
{
    public class LinearMotorMasses : EqualityComparerBase<LinearMotorMasses>, ICloneable<LinearMotorMasses>
    {
        /// <summary>
        /// Takes the masses as given, with no unit conversion and no checks for zero or negative
        /// values.
        /// </summary>
        public LinearMotorMasses(double massPrimary, double massSecondary)
        {
            MassPrimary = massPrimary;
            MassSecondary = massSecondary;
        }

        public double MassPrimary { get; }
        public double MassSecondary { get; }

        public LinearMotorMasses Clone()
        {
            return new LinearMotorMasses(
                MassPrimary,
                MassSecondary);
        }

        /// <summary>
        /// Returns false as soon as either mass lies outside tolerance.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj is not LinearMotorMasses other)
                return false;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MassPrimary, other.MassPrimary))
                return false;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MassSecondary, other.MassSecondary))
                return false;


            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(MassPrimary, MassSecondary);
        }
    }
}
