/*
 * Turns dimensioning validation results for motors, gearboxes and linear motors into a status icon
 * paired with a message resource key, and maps gearbox types to image resource ids. The instance
 * methods return WPF ImageSource objects taken from ImageProvider, while the static methods return
 * icon resource id strings for callers that need only keys. Every status method works as a
 * priority chain: the overall sum status picks the Error, Warning, Unknown or Irrelevant branch,
 * then ordered checks of individual validation flags decide which specific reason is reported. The
 * first matching check wins, so reordering the checks changes which reason the user sees.
 */
using Desktop.Common.UI.Icons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.LinearMotor;
using System.Windows.Media;
using CommonImageProvider = Desktop.Common.UI.Frontend.ImageProvider;

namespace Desktop.Motor.UI.Frontend.Common
{
	/// <summary>
	/// Reuses the globalization-aware base provider and adds motor-specific mappings; besides the
	/// constructor argument it keeps no state of its own.
	/// </summary>
	public class MotorImageProvider : CommonImageProvider
	{
		/// <summary>
		/// Passes globalization straight to the base provider and does no work of its own.
		/// </summary>
		public MotorImageProvider(ISizerGlobalization globalization)
			: base(globalization)
		{
		}

		/// <summary>
		/// Picks the error icon and message for a motor with an optional gearbox by testing failure
		/// reasons in a fixed order. For example, if both Ok_Environment and Ok_LoadMotor are
		/// Error, the environment icon is returned because that check comes first. When no listed
		/// flag is Error, the generic error icon is used.
		/// </summary>
		public (ImageSource, string) GetDimensioningIcon4MotorAndGearBoxStateError(MotorDimensioningStatus motorStatus, GearBoxDimensioningStatus gearBoxState,
			ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation, ValidationResult radialForceStatus, ValidationResult serviceFactorStatus)
		{
			// The null-conditional reads give null when motorStatus is null, and a lifted
			// comparison of null with Error is false, so a missing motor status skips these motor
			// checks instead of throwing.
			if (motorStatus?.Ok_Environment == ValidationResult.Error || motorStatus?.Ok_Mains == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorEnvironmentImage, "ID_MsgErrorMotorEnvironment");
			}

			// A gearbox dimensioning-spec error and a service factor error share the motor
			// dimensioning message, so the user sees one compatibility reason for all three
			// sources.
			if (motorStatus?.Ok_DimensioningSpecs == ValidationResult.Error || gearBoxState?.DimSpecsAndPortfolio?.Ok_DimensioningSpecs == ValidationResult.Error || serviceFactorStatus == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorCompatibilityImage, "ID_MsgErrorMotorDimensioning");
			}

			if (motorStatus?.Ok_Constraints == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorCompatibilityImage, "ID_MsgErrorValidationMotorFreqConvCombination");
			}

			// A braking ramp error is reported as a motor load problem. It ranks above a failed
			// current calculation, so if both are Error only the load message appears.
			if (motorStatus?.Ok_LoadMotor == ValidationResult.Error ||
				statusBrakingRampChecks == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorLoadImage, "ID_MsgErrorMotorLoad");
			}
			else if (statusCurrentCalculation == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorLoadImage, "ID_MsgErrorMotorCurrentNotCalculable");
			}

			// Gearbox load is checked only after every motor reason, so a motor error always hides
			// a gearbox overload in this method.
			if (gearBoxState?.Mechanical?.Ok_LoadGearBox == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorGearboxImage, "ID_MsgGearBoxNotSuitableToLoad");
			}

			// Radial force reuses the gearbox unsuitability message but shows its own radial force
			// icon.
			if (radialForceStatus == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorRadialForceImage, "ID_MsgGearBoxNotSuitableToLoad");
			}

			return (ImageProvider.StatusError20Image, "ID_MsgStatusError");
		}

		/// <summary>
		/// Main entry for a motor with a gearbox. A gearbox load Error sends the call to the error
		/// path even when sumStatus itself is not Error, so a gearbox overload is never hidden by a
		/// good motor sum.
		/// </summary>
		public (ImageSource, string) GetDimensioningIcon4MotorAndGearBoxState(ValidationResult sumStatus, MotorDimensioningStatus motorStatus,
			GearBoxDimensioningStatus gearBoxState, ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation, ValidationResult radialForceStatus, ValidationResult serviceFactorStatus)
		{
			if (sumStatus == ValidationResult.Error || gearBoxState?.Mechanical?.Ok_LoadGearBox == ValidationResult.Error)
			{
				return GetDimensioningIcon4MotorAndGearBoxStateError(motorStatus, gearBoxState, statusBrakingRampChecks, statusCurrentCalculation, radialForceStatus, serviceFactorStatus);
			}
			else if (sumStatus == ValidationResult.Warning || gearBoxState?.Mechanical?.Ok_LoadGearBox == ValidationResult.Warning)
			{
				// A gearbox load warning takes priority over the motor-specific warnings below.
				if (gearBoxState?.Mechanical?.Ok_LoadGearBox == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarningGearboxImage, "ID_MsgGearBoxProbablyOverloaded");
				}

				// Within the warning branch, an inertia ratio warning ranks before an efficiency
				// class warning, and anything else gets the generic warning icon.
				if (motorStatus?.LoadMotor.Ok_Mot_Mass_Inertia_Ratio == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarningInertiaRatioImage, "ID_MsgMotorInertiaMismatch");
				}

				if (motorStatus?.DimensioningSpecs.Ok_EfficiencyClass == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarning20Image, "ID_MsgWarningValidationDimSpecsEffeciencyClass");
				}
				else
				{
					return (ImageProvider.StatusWarning20Image, "ID_MsgStatusWarning");
				}
			}
			else if (sumStatus == ValidationResult.Unknown && gearBoxState?.Mechanical?.Ok_LoadGearBox == ValidationResult.Unknown)
			{
				// When both sumStatus and gearbox load are Unknown, the irrelevant icon is shown.
				// This && test must come before the || test below, or the both-Unknown case would
				// be caught there instead.
				return (ImageProvider.StatusIrrelevant20Image, "ID_MsgStatusIrrelevant");
			}
			else if (sumStatus == ValidationResult.Unknown || gearBoxState?.Mechanical?.Ok_LoadGearBox == ValidationResult.Unknown)
			{
				return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Irrelevant)
			{
				// A (null, null) result means no icon and no message. If gearBoxState is null,
				// SumState reads as null, this test fails, and control falls through to the radial
				// force check.
				if (gearBoxState?.SumState == ValidationResult.Irrelevant || gearBoxState?.SumState == ValidationResult.Unknown)
				{
					return (null, null);
				}
			}

			// Reached for any sumStatus not handled above, and for an Irrelevant sum whose gearbox
			// sum is neither Irrelevant nor Unknown. A radial force Warning is shown with the same
			// radial force icon as an Error.
			if (radialForceStatus == ValidationResult.Warning || radialForceStatus == ValidationResult.Error)
			{
				return (ImageProvider.StatusErrorRadialForceImage, "ID_MsgGearBoxNotSuitableToLoad");
			}

			// Fallback when radial force raises nothing.
			return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
		}

		/// <summary>
		/// Linear motor counterpart of the motor method. It has no gearbox inputs, and a null
		/// baseTypeStatus yields the unknown icon before sumStatus is looked at.
		/// </summary>
		public (ImageSource, string) GetDimensioningIcon4LinearMotorState(ValidationResult sumStatus, LinearMotorDimensioningStatus baseTypeStatus,
			ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation)
		{
			if (baseTypeStatus == null)
			{
				return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Error)
			{
				// Error reasons are ranked the same way as for a rotary motor: environment or
				// mains first, then dimensioning specs, constraints, load or braking ramp, and
				// finally the current calculation.
				if (baseTypeStatus?.Ok_Environment == ValidationResult.Error || baseTypeStatus?.Ok_Mains == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorEnvironmentImage, "ID_MsgErrorMotorEnvironment");
				}
				else if (baseTypeStatus?.Ok_DimensioningSpecs == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorCompatibilityImage, "ID_MsgErrorMotorDimensioning");
				}
				else if (baseTypeStatus?.Ok_Constraints == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorCompatibilityImage, "ID_MsgErrorValidationMotorFreqConvCombination");
				}
				else if (baseTypeStatus?.Ok_LoadMotor == ValidationResult.Error ||
					statusBrakingRampChecks == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorLoadImage, "ID_MsgErrorMotorLoad");
				}
				else if (statusCurrentCalculation == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorLoadImage, "ID_MsgErrorMotorCurrentNotCalculable");
				}

				return (ImageProvider.StatusError20Image, "ID_MsgStatusError");
			}
			else if (sumStatus == ValidationResult.Warning)
			{
				// For linear motors the second warning checked is the air gap rather than the
				// efficiency class.
				if (baseTypeStatus?.LoadMotor.Ok_Mot_Mass_Inertia_Ratio == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarningInertiaRatioImage, "ID_MsgMotorInertiaMismatch");
				}
				else if (baseTypeStatus?.DimensioningSpecs.Ok_AirGap == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarning20Image, "ID_MsgWarningAirGap");
				}

				return (ImageProvider.StatusWarning20Image, "ID_MsgStatusWarning");
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return (ImageProvider.StatusIrrelevant20Image, "ID_MsgStatusIrrelevant");
			}
			else if (sumStatus == ValidationResult.Unknown)
			{

				return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Irrelevant)
			{
				// Irrelevant means show nothing, which the caller receives as a null image and a
				// null message key.
				return (null, null);
			}
			return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
		}

		/// <summary>
		/// Same decision chain as the linear motor method but for a rotary motor without gearbox.
		/// After the null check at the top, members are read directly instead of through
		/// null-conditional access.
		/// </summary>
		public (ImageSource, string) GetDimensioningIcon4MotorState(ValidationResult sumStatus, MotorDimensioningStatus baseTypeStatus,
			ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation)
		{
			if (baseTypeStatus == null)
			{
				return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Error)
			{
				if (baseTypeStatus.Ok_Environment == ValidationResult.Error || baseTypeStatus.Ok_Mains == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorEnvironmentImage, "ID_MsgErrorMotorEnvironment");
				}
				else if (baseTypeStatus.Ok_DimensioningSpecs == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorCompatibilityImage, "ID_MsgErrorMotorDimensioning");
				}
				else if (baseTypeStatus.Ok_Constraints == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorCompatibilityImage, "ID_MsgErrorValidationMotorFreqConvCombination");
				}
				else if (baseTypeStatus.Ok_LoadMotor == ValidationResult.Error ||
					statusBrakingRampChecks == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorLoadImage, "ID_MsgErrorMotorLoad");
				}
				else if (statusCurrentCalculation == ValidationResult.Error)
				{
					return (ImageProvider.StatusErrorLoadImage, "ID_MsgErrorMotorCurrentNotCalculable");
				}

				return (ImageProvider.StatusError20Image, "ID_MsgStatusError");
			}
			else if (sumStatus == ValidationResult.Warning)
			{
				if (baseTypeStatus.LoadMotor.Ok_Mot_Mass_Inertia_Ratio == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarningInertiaRatioImage, "ID_MsgMotorInertiaMismatch");
				}
				else if (baseTypeStatus.DimensioningSpecs.Ok_EfficiencyClass == ValidationResult.Warning)
				{
					return (ImageProvider.StatusWarning20Image, "ID_MsgWarningValidationDimSpecsEffeciencyClass");
				}

				return (ImageProvider.StatusWarning20Image, "ID_MsgStatusWarning");
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return (ImageProvider.StatusIrrelevant20Image, "ID_MsgStatusIrrelevant");
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Irrelevant)
			{
				return (null, null);
			}
			return (ImageProvider.StatusUnknown20Image, "ID_MsgStatusUnknown");
		}

		/// <summary>
		/// Static, id-returning variant for a motor with a gearbox. The error and warning branches
		/// are delegated to the private helpers below, and the first tuple item is an icon resource
		/// id rather than an image.
		/// </summary>
		public static (string, string) GetDimensioningIconId4MotorAndGearboxState(ValidationResult sumStatus, MotorDimensioningStatus baseTypeStatus, ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation,
			GearBoxDimensioningStatus gearBoxStatus, ValidationResult statusServiceFactor)
		{
			// The null check comes before the sumStatus branches, so a missing motor status always
			// yields the unknown icon, even for an Error sum.
			if (baseTypeStatus == null)
			{
				return ("ID_StatusUnknown_20x20", "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Error)
			{
				return GetDimensioningIconId4MotorStateError(baseTypeStatus, statusBrakingRampChecks, statusCurrentCalculation, gearBoxStatus, statusServiceFactor);
			}
			else if (sumStatus == ValidationResult.Warning)
			{
				return GetDimensioningIconId4MotorStateWarning(baseTypeStatus);
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return ("ID_StatusIrrelevant_20x20", "ID_MsgStatusIrrelevant");
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return ("ID_StatusUnknown_20x20", "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Irrelevant)
			{
				return (null, null);
			}
			return ("ID_StatusUnknown_20x20", "ID_MsgStatusUnknown");
		}

		/// <summary>
		/// Ranks the inertia ratio warning before the efficiency class warning and falls back to
		/// the generic warning id.
		/// </summary>
		private static (string, string) GetDimensioningIconId4MotorStateWarning(MotorDimensioningStatus baseTypeStatus)
		{
			if (baseTypeStatus == null)
			{
				return ("ID_StatusUnknown_20x20", "ID_MsgStatusUnknown");
			}
			else if (baseTypeStatus.LoadMotor.Ok_Mot_Mass_Inertia_Ratio == ValidationResult.Warning)
			{
				return ("ID_StatusWarningInertiaRatio", "ID_MsgMotorInertiaMismatch");
			}
			else if (baseTypeStatus.DimensioningSpecs.Ok_EfficiencyClass == ValidationResult.Warning)
			{
				return ("ID_StatusWarning_20x20", "ID_MsgWarningValidationDimSpecsEffeciencyClass");
			}

			return ("ID_StatusWarning_20x20", "ID_MsgStatusWarning");
		}

		/// <summary>
		/// Unlike GetDimensioningIcon4MotorAndGearBoxStateError, a gearbox load Error here ranks
		/// above a failed current calculation. For example, if both are Error, this method reports
		/// the gearbox while the image version reports the current calculation.
		/// </summary>
		private static (string, string) GetDimensioningIconId4MotorStateError(MotorDimensioningStatus baseTypeStatus, ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation,
			GearBoxDimensioningStatus gearBoxStatus, ValidationResult statusServiceFactor)
		{
			if (baseTypeStatus == null)
			{
				return ("ID_StatusError_20x20", "ID_MsgStatusUnknown");
			}
			else if (baseTypeStatus.Ok_Environment == ValidationResult.Error || baseTypeStatus.Ok_Mains == ValidationResult.Error)
			{
				return ("ID_StatusErrorEnvironment", "ID_MsgErrorMotorEnvironment");
			}
			else if (baseTypeStatus.Ok_DimensioningSpecs == ValidationResult.Error || gearBoxStatus?.DimSpecsAndPortfolio?.Ok_DimensioningSpecs == ValidationResult.Error || statusServiceFactor == ValidationResult.Error)
			{
				return ("ID_StatusErrorCompatibility", "ID_MsgErrorMotorDimensioning");
			}
			else if (baseTypeStatus.Ok_Constraints == ValidationResult.Error)
			{
				return ("ID_StatusErrorCompatibility", "ID_MsgErrorValidationMotorFreqConvCombination");
			}
			else if (baseTypeStatus.Ok_LoadMotor == ValidationResult.Error ||
				statusBrakingRampChecks == ValidationResult.Error)
			{
				return ("ID_StatusErrorLoad", "ID_MsgErrorMotorLoad");
			}
			else if (gearBoxStatus?.Mechanical?.Ok_LoadGearBox == ValidationResult.Error)
			{
				return ("ID_StatusErrorGearbox", "ID_MsgGearBoxNotSuitableToLoad");
			}
			else if (statusCurrentCalculation == ValidationResult.Error)
			{
				return ("ID_StatusErrorLoad", "ID_MsgErrorMotorCurrentNotCalculable");
			}

			return ("ID_StatusError_20x20", "ID_MsgStatusError");
		}

		/// <summary>
		/// A null or unlisted type maps to the missing mounting position image id. Note that
		/// BevelHelical uses the shorter "Bevel" id.
		/// </summary>
		public static string GetMountingPositionImageId(GearboxType? type)
			=> type switch
			{
				GearboxType.Helical => "ID_GearboxMountingPositionHelical",
				GearboxType.ParallelShaft => "ID_GearboxMountingPositionParallelShaft",
				GearboxType.BevelHelical => "ID_GearboxMountingPositionBevel",
				GearboxType.HelicalWorm => "ID_GearboxMountingPositionHelicalWorm",
				GearboxType.Worm => "ID_GearboxMountingPositionWorm",
				GearboxType.CoolingTower => "ID_GearboxMountingPositionCoolingTower",
				GearboxType.ElectrifiedMonorail => "ID_GearboxMountingPositionElectrifiedMonorail",
				_ => "ID_GearboxMountingPositionMissing"
			};

		/// <summary>
		/// A null or unlisted type gives ID_NotAvailable instead of throwing.
		/// </summary>
		public static string GetGearboxTypeIconId(GearboxType? type)
			=> type switch
			{
				GearboxType.Helical => "ID_GearboxHelical",
				GearboxType.ParallelShaft => "ID_GearboxParallelShaft",
				GearboxType.CoolingTower => "ID_GearboxCoolingTower",
				GearboxType.BevelHelical => "ID_GearboxBevel",
				GearboxType.HelicalWorm => "ID_GearboxHelicalWorm",
				GearboxType.Worm => "ID_GearboxWorm",
				GearboxType.ElectrifiedMonorail => "ID_GearboxElectrifiedMonorailSystem",
				_ => "ID_NotAvailable"
			};

		/// <summary>
		/// Same as the type icon mapping but with adapter image ids; unlisted or null types again
		/// give ID_NotAvailable.
		/// </summary>
		public static string GetAdapterGearboxTypeIconId(GearboxType? type)
			=> type switch
			{
				GearboxType.Helical => "ID_GearboxAdapterHelical",
				GearboxType.ParallelShaft => "ID_GearboxAdapterParallelShaft",
				GearboxType.CoolingTower => "ID_GearboxAdapterCoolingTower",
				GearboxType.BevelHelical => "ID_GearboxAdapterBevel",
				GearboxType.HelicalWorm => "ID_GearboxAdapterHelicalWorm",
				GearboxType.Worm => "ID_GearboxAdapterWorm",
				GearboxType.ElectrifiedMonorail => "ID_GearboxAdapterElectricMonorailSystem",
				_ => "ID_NotAvailable"
			};

		/// <summary>
		/// Unlike the motor variant there is no null check, so callers must pass a non-null
		/// baseTypeStatus whenever sumStatus is Error or Warning, because both helpers read its
		/// members directly.
		/// </summary>
		public static (string, string) GetDimensioningIconId4LinearMotor(ValidationResult sumStatus, LinearMotorDimensioningStatus baseTypeStatus, ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation,
			GearBoxDimensioningStatus gearBoxStatus, ValidationResult statusServiceFactor)
		{
			if (sumStatus == ValidationResult.Error)
			{
				return GetDimensioningIconId4LinearMotorStateError(baseTypeStatus, statusBrakingRampChecks, statusCurrentCalculation, gearBoxStatus, statusServiceFactor);
			}
			else if (sumStatus == ValidationResult.Warning)
			{
				return GetDimensioningIconId4LinearMotorStateWarning(baseTypeStatus);
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return ("ID_StatusIrrelevant_20x20", "ID_MsgStatusIrrelevant");
			}
			else if (sumStatus == ValidationResult.Unknown)
			{
				return ("ID_StatusUnknown_20x20", "ID_MsgStatusUnknown");
			}
			else if (sumStatus == ValidationResult.Irrelevant)
			{
				return (null, null);
			}
			return ("ID_StatusUnknown_20x20", "ID_MsgStatusUnknown");
		}

		/// <summary>
		/// Checks the inertia ratio first, then any warning in the dimensioning specs sum state,
		/// and otherwise returns the generic warning id.
		/// </summary>
		private static (string, string) GetDimensioningIconId4LinearMotorStateWarning(LinearMotorDimensioningStatus baseTypeStatus)
		{
			if (baseTypeStatus.LoadMotor.Ok_Mot_Mass_Inertia_Ratio == ValidationResult.Warning)
			{
				return ("ID_StatusWarningInertiaRatio", "ID_MsgMotorInertiaMismatch");
			}
			else if (baseTypeStatus.DimensioningSpecs.SumState == ValidationResult.Warning)
			{
				return ("ID_StatusWarning_20x20", "ID_MsgWarningValidationDimSpecsEffeciencyClass");
			}
			return ("ID_StatusWarning_20x20", "ID_MsgStatusWarning");
		}

		/// <summary>
		/// Uses the same priority order as the motor error helper, including the gearbox load check
		/// before the current calculation, but without its null guard.
		/// </summary>
		private static (string, string) GetDimensioningIconId4LinearMotorStateError(LinearMotorDimensioningStatus baseTypeStatus, ValidationResult statusBrakingRampChecks, ValidationResult statusCurrentCalculation,
			GearBoxDimensioningStatus gearBoxStatus, ValidationResult statusServiceFactor)
		{
			if (baseTypeStatus.Ok_Environment == ValidationResult.Error || baseTypeStatus.Ok_Mains == ValidationResult.Error)
			{
				return ("ID_StatusErrorEnvironment", "ID_MsgErrorMotorEnvironment");
			}
			else if (baseTypeStatus.Ok_DimensioningSpecs == ValidationResult.Error || gearBoxStatus?.DimSpecsAndPortfolio?.Ok_DimensioningSpecs == ValidationResult.Error || statusServiceFactor == ValidationResult.Error)
			{
				return ("ID_StatusErrorCompatibility", "ID_MsgErrorMotorDimensioning");
			}
			else if (baseTypeStatus.Ok_Constraints == ValidationResult.Error)
			{
				return ("ID_StatusErrorCompatibility", "ID_MsgErrorValidationMotorFreqConvCombination");
			}
			else if (baseTypeStatus.Ok_LoadMotor == ValidationResult.Error ||
				statusBrakingRampChecks == ValidationResult.Error)
			{
				return ("ID_StatusErrorLoad", "ID_MsgErrorMotorLoad");
			}
			else if (gearBoxStatus?.Mechanical?.Ok_LoadGearBox == ValidationResult.Error)
			{
				return ("ID_StatusErrorGearbox", "ID_MsgGearBoxNotSuitableToLoad");
			}
			else if (statusCurrentCalculation == ValidationResult.Error)
			{
				return ("ID_StatusErrorLoad", "ID_MsgErrorMotorCurrentNotCalculable");
			}

			return ("ID_StatusError_20x20", "ID_MsgStatusError");
		}
	}
}
