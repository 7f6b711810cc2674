/*
 * Carries the radial-force data from validation; cloning the result also calls Clone on that data
 * instead of reusing the reference.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce
{
    public class ValidateRadialForceResult : ICloneable<ValidateRadialForceResult>
    {
        public ExternalRadialForceData ValidatedInputs { get; }

        public ValidateRadialForceResult(ExternalRadialForceData validated)
        {
            // Stored as given; the service passes in a clone of its input data.
            ValidatedInputs = validated;
        }

        public ValidateRadialForceResult Clone()
        {
            return new ValidateRadialForceResult(ValidatedInputs.Clone());
        }
    }
}
