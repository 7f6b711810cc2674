using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem
{
    /// <summary>
    /// CalculateMechanicalSystemInput - input parameters for the application service CalculateMechanicalSystem
    /// </summary>
    public sealed class CalculateMechanicalSystemInput : EqualityComparerBase<CalculateMechanicalSystemInput>,
        ICloneable<CalculateMechanicalSystemInput>, IEquatable<CalculateMechanicalSystemInput>
    {
        /// <summary>
        /// Public read-only mechanical system calculator property
        /// </summary>
        public IMechanicalSystemCalculator MechanicalSystemCalculator { get; }

        /// <summary>
        /// Default constructor for creating a new instance with a mechanical system calculator object
        /// </summary>
        /// <param name="mechanicalSystemCalculator">MechanicalSystemCalculator object.</param>
        public CalculateMechanicalSystemInput(IMechanicalSystemCalculator mechanicalSystemCalculator)
        {
            // Stores the calculator reference as given, so the caller and this input share it
            // until Clone is used.
            MechanicalSystemCalculator = mechanicalSystemCalculator;
        }

        /// <summary>
        /// Clone method for CalculateMechanicalSystemInput
        /// </summary>
        /// <returns>A deep copy of CalculateMechanicalSystemInput instance</returns>
        public CalculateMechanicalSystemInput Clone()
        {
            // The copy receives whatever CloneSafe returns for the calculator instead of the same
            // reference.
            return new CalculateMechanicalSystemInput(MechanicalSystemCalculator.CloneSafe());
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateMechanicalSystemInput.
        /// </summary>
        /// <param name="obj">The other CalculateMechanicalSystemInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public override bool Equals(object obj)
        {
            // ValidateMechanicalSystemInput has the same shape, but 'as' yields null for it, so an
            // instance of that type never equals this one, even with the same calculator.
            return Equals(obj as CalculateMechanicalSystemInput);
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateMechanicalSystemInput.
        /// </summary>
        /// <param name="other">The other CalculateMechanicalSystemInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public bool Equals(CalculateMechanicalSystemInput other)
        {
            // 'is not null' checks the reference directly and bypasses any equality operator the
            // type or its base might define.
            return other is not null &&
                   EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(MechanicalSystemCalculator, other.MechanicalSystemCalculator);
        }

        /// <summary>
        /// Overwritten GetHashCode method.
        /// </summary>
        /// <returns>The hash code associated with the MechanicalSystemCalculator object .</returns>
        public override int GetHashCode()
        {
            // Hashes only the calculator, which matches what Equals compares.
            return HashCode.Combine(MechanicalSystemCalculator);
        }
    }
}
