using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce
{
    /// <summary>
    /// CalculateRadialForceInput - input parameters for the application service CalculateRadialForce
    /// </summary>
    public sealed class CalculateRadialForceInput :
        ICloneable<CalculateRadialForceInput>,
        IEquatable<CalculateRadialForceInput>
    {
        /// <summary>
        /// Public read-only radial force calculator property.
        /// </summary>
        public IRadialForceCalculator RadialForceCalculator { get; }

        /// <summary>
        /// Default constructor for creating a new instance with a radial force calculator object.
        /// </summary>
        /// <param name="radialForceCalculator">RadialForceCalculator object.</param>
        public CalculateRadialForceInput(IRadialForceCalculator radialForceCalculator)
        {
            // Stores the calculator reference as given, so the caller and this input share it
            // until Clone is used.
            RadialForceCalculator = radialForceCalculator;
        }

        /// <summary>
        /// Clone method for CalculateRadialForceInput.
        /// </summary>
        /// <returns>A deep copy of CalculateRadialForceInput instance.</returns>
        public CalculateRadialForceInput Clone()
        {
            // The copy receives whatever CloneSafe returns for the calculator instead of the same
            // reference.
            return new CalculateRadialForceInput(RadialForceCalculator.CloneSafe());
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateRadialForceInput.
        /// </summary>
        /// <param name="obj">The other CalculateRadialForceInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public override bool Equals(object obj)
        {
            // Null or an object of another type becomes null through 'as', and the typed overload
            // then returns false.
            return Equals(obj as CalculateRadialForceInput);
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateRadialForceInput.
        /// </summary>
        /// <param name="other">The other CalculateRadialForceInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public bool Equals(CalculateRadialForceInput other)
        {
            // Two null calculators count as equal. Otherwise the calculator's own Equals decides,
            // which is reference equality unless its type overrides it.
            return other != null &&
                   EqualityComparer<IRadialForceCalculator>.Default.Equals(RadialForceCalculator, other.RadialForceCalculator);
        }

        /// <summary>
        /// Overwritten GetHashCode method.
        /// </summary>
        /// <returns>The hash code associated with the RadialForceCalculator object.</returns>
        public override int GetHashCode()
        {
            // Hashes only the calculator, which matches what Equals compares.
            return HashCode.Combine(RadialForceCalculator);
        }
    }
}
