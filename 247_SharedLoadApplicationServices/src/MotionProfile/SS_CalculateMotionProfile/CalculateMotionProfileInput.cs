using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile
{
    /// <summary>
    /// CalculateMotionProfileInput - input parameters for the application service CalculateMotionProfile
    /// </summary>
    public sealed class CalculateMotionProfileInput :
        ICloneable<CalculateMotionProfileInput>,
        IEquatable<CalculateMotionProfileInput>
    {
        /// <summary>
        /// Public read-only motion profile calculator property.
        /// </summary>
        public IMotionProfileCalculator MotionProfileCalculator { get; }

        /// <summary>
        /// Default constructor for creating a new instance with a motion profile calculator object.
        /// </summary>
        /// <param name="motionProfileCalculator">MotionProfileCalculator object.</param>
        public CalculateMotionProfileInput(IMotionProfileCalculator motionProfileCalculator)
        {
            // Stores the calculator reference as given, so the caller and this input share one
            // calculator until Clone is used.
            MotionProfileCalculator = motionProfileCalculator;
        }

        /// <summary>
        /// Clone method for CalculateMotionProfileInput.
        /// </summary>
        /// <returns>A deep copy of CalculateMotionProfileInput instance.</returns>
        public CalculateMotionProfileInput Clone()
        {
            // The copy gets whatever CloneSafe returns for the calculator rather than the same
            // reference, so changes to the copy's calculator do not reach this instance through
            // this property.
            return new CalculateMotionProfileInput(MotionProfileCalculator.CloneSafe());
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateMotionProfileInput.
        /// </summary>
        /// <param name="obj">The other CalculateMotionProfileInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public override bool Equals(object obj)
        {
            // Null or an object of another type becomes null through 'as', and the typed overload
            // then returns false.
            return Equals(obj as CalculateMotionProfileInput);
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateMotionProfileInput.
        /// </summary>
        /// <param name="other">The other CalculateMotionProfileInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public bool Equals(CalculateMotionProfileInput other)
        {
            // The default comparer treats two null calculators as equal and otherwise defers to
            // the calculator's own Equals, which is reference equality unless its type overrides
            // it.
            return other != null &&
                   EqualityComparer<IMotionProfileCalculator>.Default.Equals(MotionProfileCalculator, other.MotionProfileCalculator);

        }

        /// <summary>
        /// Overwritten GetHashCode method.
        /// </summary>
        /// <returns>The hash code associated with the MotionProfileCalculator object .</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals, so it hashes only the calculator.
            return HashCode.Combine(MotionProfileCalculator);
        }

    }
}
