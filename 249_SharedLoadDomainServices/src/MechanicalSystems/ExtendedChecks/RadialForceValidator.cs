/*
 * Checks external radial force input by updating each field's IsValid flag against its own bounds
 * and then combining those flags with presence checks into one result.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;

namespace Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks
{
    public static class RadialForceValidator
    {
        public static bool ValidateRadialForce(ExternalRadialForceData radialForceData)
        {
            if (radialForceData == null)
            {
                return false;
            }

            // These calls change IsValid on the data object itself, so callers see the per-field
            // results as well as the returned flag.
            ValidateRange(radialForceData.PitchDiameter);
            ValidateRange(radialForceData.AdditionalFactor);
            ValidateRange(radialForceData.TransmissionAngle);
            ValidateRange(radialForceData.LeverArm, true);

            // Lever arm alone may be empty; the other three fields must carry a value and be
            // valid.
            return radialForceData.AdditionalFactor.Value.HasValue && radialForceData.PitchDiameter.Value.HasValue && radialForceData.TransmissionAngle.Value.HasValue &&
                     radialForceData.AdditionalFactor.IsValid && radialForceData.PitchDiameter.IsValid && radialForceData.TransmissionAngle.IsValid && radialForceData.LeverArm.IsValid;
        }

        private static void ValidateRange(NullablePinnableDouble item, bool emptyAcceptable = false)
        {
            // An empty optional field counts as valid; a present value is then judged by the
            // bounds check below.
            if (emptyAcceptable && !item.Value.HasValue)
            {
                item.IsValid = true;
            }

            // When either bound or the value is missing, IsValid is left as it was before the
            // call.
            if (item.MinValue.HasValue && item.MaxValue.HasValue && item.Value.HasValue)
            {
                item.IsValid = item.Value.Value >= item.MinValue.Value && item.Value.Value <= item.MaxValue.Value;
            }
        }
    }
}
