namespace Shared.Motor.DomainServices.Checks
{
	using Shared.Common.DomainModel.Commons.Enums;
	using Shared.Motor.DomainModel.Enums;
	using Shared.Motor.DomainServices.Interfaces;
	using System.Linq;

	/// <summary>
	/// Implements IMotorDimSpecCheckFunctions.
	/// </summary>
	public class MotorDimSpecCheckFunctions : IMotorDimSpecCheckFunctions
	{
		/// <inheritdoc/>
		public ValidationResult GetValidationResult4EfficiencyClass(EfficiencyClass? motorValue, EfficiencyClass? dimSpecValue)
		{
			// No requested efficiency class, NoEFClass and NotPreselectable all mean there is no
			// requirement, so any motor passes.
			if (!dimSpecValue.HasValue)
			{
				return ValidationResult.Ok;
			}

			if (dimSpecValue.Value == EfficiencyClass.None)
			{
				return ValidationResult.Ok;
			}

			if (dimSpecValue.Value == EfficiencyClass.Any)
			{
				return ValidationResult.Ok;
			}

			// A motor without a known efficiency class falls through to Warning when a concrete
			// class is required.
			if (motorValue.HasValue)
			{
				if (dimSpecValue == motorValue)
				{
					return ValidationResult.Ok;
				}

				// A motor exceeding the requested class is accepted, so the requirement acts as a
				// minimum.
				if (motorValue.Value.IsHigherEfficiencyClass(dimSpecValue.Value))
				{
					return ValidationResult.Ok;
				}
			}

			// Warning rather than Failed, so an efficiency mismatch never blocks the selection.
			return ValidationResult.Warning;
		}

		/// <inheritdoc/>
		public ValidationResult CheckControlMode(IAxisDataForMotors axisDataForMotors, int motorSeriesId, ControlMode? selectedControlMode)
		{
			if (!selectedControlMode.HasValue)
			{
				return ValidationResult.Irrelevant;
			}

			// not possible to check, if no axisDataForMotors avail
			if (axisDataForMotors == null)
			{
				return ValidationResult.Irrelevant;
			}

			// shouldn't happen normally, but anyway... 
			if (!axisDataForMotors.IsOneMotorSeriesLimitedForVectorControl())
			{
				// Irrelevant is returned when no motor series is limited for vector control, so the
				// mode check only applies to limited series.
				return ValidationResult.Irrelevant;
			}

			// Failed only when the selected mode is absent from the modes supported for this motor
			// series.
			if (!(axisDataForMotors.GetSupportedControlModesForMotorSeries(motorSeriesId).ToList().Contains(selectedControlMode.Value)))
			{
				return ValidationResult.Error;
			}

			return ValidationResult.Ok;
		}
	}
}
