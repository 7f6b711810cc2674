using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce
{
    /// <summary>
    /// ValidateRadialForceInput - input parameters for the application service ValidateRadialForce
    /// </summary>
    public sealed class ValidateRadialForceInput : ICloneable<ValidateRadialForceInput>, IEquatable<ValidateRadialForceInput>
    {
        /// <summary>
        /// Public read-only radial force calculator data property.
        /// </summary>
        public ExternalRadialForceData RadialForceData { get; }

        /// <summary>
        /// Default constructor for creating a new instance with a radial force data object.
        /// </summary>
        /// <param name="radialForceData">RadialForceData object.</param>
        public ValidateRadialForceInput(ExternalRadialForceData radialForceData)
        {
            // Stores the data reference as given. Clone, Equals and GetHashCode all dereference
            // it, so a null value makes each of them throw NullReferenceException.
            RadialForceData = radialForceData;
        }

        /// <summary>
        /// Clone method for ValidateRadialForceInput.
        /// </summary>
        /// <returns>A deep copy of ValidateRadialForceInput instance.</returns>
        public ValidateRadialForceInput Clone()
        {
            // Calls Clone on the data directly, with no null-conditional, so the data must not be
            // null here.
            return new ValidateRadialForceInput(RadialForceData.Clone());
        }

        /// <summary>
        /// IEquatable interface compliance for ValidateRadialForceInput.
        /// </summary>
        /// <param name="obj">The other ValidateRadialForceInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ValidateRadialForceInput);
        }

        /// <summary>
        /// IEquatable interface compliance for ValidateRadialForceInput.
        /// </summary>
        /// <param name="other">The other ValidateRadialForceInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public bool Equals(ValidateRadialForceInput other)
        {
            // The other input's data is passed into this data's Equals, so a null on that side is
            // handled by that Equals.
            return other != null &&
                   RadialForceData.Equals(other.RadialForceData);
                   
        }

        /// <summary>
        /// Overwritten GetHashCode method.
        /// </summary>
        /// <returns>The hash code associated with the RadialForceData object.</returns>
        public override int GetHashCode()
        {
            // Combining one already computed hash only re-mixes it, so equal data still gives
            // equal hash codes.
            return HashCode.Combine(RadialForceData.GetHashCode());
        }
    }
}
