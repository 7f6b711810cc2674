/*
 * Stores a linear motor's installation size as four doubles: height, width, length and available
 * traversing distance. Clone returns a new instance with the same four values. Equals compares
 * each value through the tolerance helper, so sizes that differ only within that tolerance count
 * as equal, and GetHashCode combines the four raw values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.LinearMotor
{
    public class LinearMotorInstallationDimensions : EqualityComparerBase<LinearMotorInstallationDimensions>, ICloneable<LinearMotorInstallationDimensions>
    {
        /// <summary>
        /// No range or sign checks are made: zero, negative or NaN values are stored as given.
        /// </summary>
        public LinearMotorInstallationDimensions(double height, double width, double length, double availableTraversingDistance)
        {
            Height = height;
            Width = width;
            Length = length;
            AvailableTraversingDistance = availableTraversingDistance;
        }

        public double Height { get; }
        public double Width { get; }
        public double Length { get; }
        public double AvailableTraversingDistance { get; }

        public LinearMotorInstallationDimensions Clone()
        {
            return new LinearMotorInstallationDimensions(
                Height,
                Width,
                Length,
                AvailableTraversingDistance);
        }


        /// <summary>
        /// Checks the four sizes in turn and returns false at the first one outside tolerance.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj is not LinearMotorInstallationDimensions other)
                return false;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Height, other.Height))
                return false;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Width, other.Width))
                return false;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Length, other.Length))
                return false;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(AvailableTraversingDistance, other.AvailableTraversingDistance))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Height, Width, Length, AvailableTraversingDistance);
        }
    }
}
