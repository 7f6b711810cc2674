/*
 * Decides whether a new ElectricalBrakingRampData differs from the old one in a way that matters.
 * Most properties count only when the new data marks them editable. The enable flag and the
 * selected movement are compared regardless of editability, and any single difference makes the
 * result true.
 */
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

namespace Shared.Load.DomainServices.Helpers
{
	public static class MotionProfileBrakingRequirementsHelpers
	{
		public static bool IsElectricalBrakingRampDataChanged(ElectricalBrakingRampData newData, ElectricalBrakingRampData oldData)
		{
			// Both null means no change, while exactly one null always counts as a change.
			if (newData is null && oldData is null)
			{
				return false;
			}

			if (oldData is null || newData is null)
			{
				return true;
			}

			// A property switching between editable and not counts as a change even when its value
			// stays the same.
			bool isEditableChanged = !oldData.MaximumDeceleration.IsEditable.Equals(newData.MaximumDeceleration.IsEditable) ||
									 !oldData.DurationOfDeceleration.IsEditable.Equals(newData.DurationOfDeceleration.IsEditable) ||
									 !oldData.DistanceOfDeceleration.IsEditable.Equals(newData.DistanceOfDeceleration.IsEditable);

			// && binds tighter than ||, so each term reads "editable in the new data and not
			// equal"; a non-editable value may differ without counting.
			bool valueChanged = newData.MaximumDeceleration.IsEditable && !oldData.MaximumDeceleration.Equals(newData.MaximumDeceleration) ||
								newData.DurationOfDeceleration.IsEditable && !oldData.DurationOfDeceleration.Equals(newData.DurationOfDeceleration) ||
								newData.DistanceOfDeceleration.IsEditable && !oldData.DistanceOfDeceleration.Equals(newData.DistanceOfDeceleration);

			bool additionalLoadsChanged = newData.AdditionalMass.IsEditable && !newData.AdditionalMass.Equals(oldData.AdditionalMass) ||
										   newData.AdditionalAngleOfInclination.IsEditable && !newData.AdditionalAngleOfInclination.Equals(oldData.AdditionalAngleOfInclination) ||
										   newData.AdditionalForce.IsEditable && !newData.AdditionalForce.Equals(oldData.AdditionalForce) ||
										   newData.AdditionalMomentOfInertia.IsEditable && !newData.AdditionalMomentOfInertia.Equals(oldData.AdditionalMomentOfInertia) ||
										   newData.AdditionalTorque.IsEditable && !newData.AdditionalTorque.Equals(oldData.AdditionalTorque);

			bool maxVelocityLimitationCaseChanged = newData.MaxVelocity.IsEditable && !newData.MaxVelocity.Equals(oldData.MaxVelocity);

			bool isBackwardChanged = newData.IsBackward.IsEditable && !oldData.IsBackward.Equals(newData.IsBackward);

			// A null new selection never counts, even when the old one was set. The null check on
			// the old selection comes first, so Type is never read from null, and MovementKey is
			// compared only for BrakeMovementType.Movement.
			bool driveCapabilityChanged = newData.SelectedMovement is not null &&
										  (oldData.SelectedMovement is null ||
										   !oldData.SelectedMovement.Type.Equals(newData.SelectedMovement.Type) ||
										   newData.SelectedMovement.Type.Equals(BrakeMovementType.Movement) &&
										   !newData.SelectedMovement.MovementKey.Equals(oldData.SelectedMovement.MovementKey));

			return maxVelocityLimitationCaseChanged ||
				   !oldData.ElectricalBrakingEnabled.Equals(newData.ElectricalBrakingEnabled) ||
				   driveCapabilityChanged ||
				   isBackwardChanged ||
				   additionalLoadsChanged ||
				   valueChanged ||
				   isEditableChanged;
		}
	}
}
