/*
 * Reports the validation outcome of an Alien motor as a TstCalculationResult, for the Alien motor
 * device type only. GetValidationState reads the stored AlienValidationState int for a business
 * object and casts it to ValidationState. It returns Undefined when storage is null or the value
 * is absent. CreateTstCalculationResult gives a fixed warning until the state is Done. Once Done,
 * it reads the stored AlienMotorDimensioningStatus and builds a title, a message from
 * CollectErrorMessages, and a result type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;

namespace Desktop.Motor.Infrastructure.Rules.Alien
{
	public class AlienMotorStatusValidationRule : ValidationTriggeredRuleBase
	{
		/// <summary>
		/// Set once in the constructor; CollectErrorMessages calls it only for checks that report a
		/// problem.
		/// </summary>
		private readonly ISizerGlobalization _globalization;
		public override string Name { get { return this.GetType().Name; } }

		public override Guid[] DeviceorGroupTypeGuid
		{
			get
			{
				return new[]
				{
					AlienMotorDeviceType.SizerDeviceTypeId
				};
			}
		}

		public override ExtensibleGroupType ExtGroupType { get { return null; } }

		public override Guid RuleId { get { return Guid.Parse("FCB4A07A-99CC-4a10-BDD6-37010CD4E50A"); } }

		public override IReadOnlyList<string> RelevantStoragePropertyNames
		{
			// The single storage key this rule depends on; GetValidationState reads the same key
			// directly rather than through this list.
			get { return new List<string>() { Shared.Common.Infrastructure.PropertyNames.Motor.Alien.MotorStoragePropertyNames.AlienValidationState }; }
		}

		public AlienMotorStatusValidationRule(ISizerGlobalization globalization)
		{
			_globalization = globalization;
		}

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
			if (storage == null) return ValidationState.Undefined;

			// The cast does no range check, so a stored int outside the enum's named values comes
			// back as that raw number.
			if (storage.TryGetValue(businessObjectId, Shared.Common.Infrastructure.PropertyNames.Motor.Alien.MotorStoragePropertyNames.AlienValidationState, out int selectorState))
			{
				return (ValidationState)selectorState;
			}
			return ValidationState.Undefined;
		}

		protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
		{
			string title = string.Empty;
			string message = string.Empty;
			// The type keeps the enum's zero value when no branch below sets it, for example with
			// null storage, or with a Done state and no stored dimensioning status.
			CalculationResultType type = 0;
			if (storage == null) return new TstCalculationResult(title, message, type);

			// Any state other than Done, including the Undefined from a missing value, gives this
			// warning with an empty title and no per-check detail.
			if (ValidationState.Done != validationState)
			{
				message = "ID_MsgErrorValidationMotor";
				type = CalculationResultType.Warning;
			}
			else
			{
				// Read under a fixed key that is not in RelevantStoragePropertyNames; if it is
				// absent, the state is Done but title, message and type stay empty or zero.
				if (storage.TryGetValue(businessObjectId, "AlienMotorDimensioningStatus", out AlienMotorDimensioningStatus alienDimStatus))
				{
					title = "ID_ValidationMotor";
					message = this.CollectErrorMessages(alienDimStatus);
					// SumState Error takes precedence; an Warning voltage result only raises
					// Error when the sum is not Error.
					if (alienDimStatus.SumState == ValidationResult.Error)
					{
						type = CalculationResultType.Error;
					}
					else if (alienDimStatus.Ok_VoltageLimit2k == ValidationResult.Warning)
					{
						type = CalculationResultType.Error;
					}
				}
			}

			return new TstCalculationResult(title, message, type);
		}

		private string CollectErrorMessages(AlienMotorDimensioningStatus alienDimStatus)
		{
			// Each failing check adds one translated line, ending in a newline, in the order
			// below, and no failing checks give an empty string; for example, motor data and
			// safety encoder both at Error give two lines, motor data first.
			var errorMessages = new StringBuilder();
			if (alienDimStatus.Ok_MotorDataComplete == ValidationResult.Error)
			{
				var readMessage = _globalization.GetTranslatedText("Sizer_ID_MsgErrorAlienMotorDataComplete", true);
				errorMessages.AppendLine($"{readMessage}");
			}
			if (alienDimStatus.Ok_LoadDataComplete == ValidationResult.Error)
			{
				var readMessage = _globalization.GetTranslatedText("Sizer_ID_MsgErrorAlienLoadDataComplete", true);
				errorMessages.AppendLine($"{readMessage}");
			}
			if (alienDimStatus.Ok_MaxMotorWorkspeed == ValidationResult.Error)
			{
				var readMessage = _globalization.GetTranslatedText("Sizer_ID_MsgErrorAlienMaxSpeed", true);
				errorMessages.AppendLine($"{readMessage}");
			}
			if (alienDimStatus.Ok_MaxMechWorkload == ValidationResult.Error)
			{
				var readMessage = _globalization.GetTranslatedText("Sizer_ID_MsgErrorAlienMaxMechWorkload", true);
				errorMessages.AppendLine($"{readMessage}");
			}
			// Both Error and Warning on the voltage limit add the same warning line, so the
			// text alone doesn't tell which one applied.
			if (alienDimStatus.Ok_VoltageLimit2k == ValidationResult.Error || alienDimStatus.Ok_VoltageLimit2k == ValidationResult.Warning)
			{
				var readMessage = _globalization.GetTranslatedText("Sizer_ID_MsgWarningAlien2kVoltage", true);
				errorMessages.AppendLine($"{readMessage}");
			}
			if (alienDimStatus.Ok_SafetyEncoder == ValidationResult.Error)
			{
				var readMessage = _globalization.GetTranslatedText("Sizer_ID_MsgErrorMotorEncoderSafety", true);
				errorMessages.AppendLine($"{readMessage}");
			}

			return errorMessages.ToString();
		}
	}
}
