/*
 * Builds the braking-energy row of a motor report from mechanical brake dimensioning data. It
 * converts the computed braking energy and the catalog working capacity into one shared display
 * unit, renders a status icon through the caller's renderer, and formats both values as text. The
 * emergency-stop flag decides whether the computed usage and the icon are kept or blanked.
 */
using System;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.MechanicalBrake;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Printing.DataCollector;

public static class MotorDataCollectorHelper
{
	public static (byte[] Icon, string NominalBrakingCapacity, string UsageRateBrakingEnergy) BrakingEnergyData(IFormatHelper formatHelper, IUnitGlobalization unitGlobalization, double defaultResolution, Func<Func<object>, double, byte[]> renderToByteArray, MechanicalBrakeDimensioningData? brakingResistorData, bool isMotionProfileValid, bool withEmergencyStopCheck)
	{
		// Without both the check result and the catalog data nothing can be shown, so the row is a
		// null icon and two empty strings.
		if (brakingResistorData?.MechanicalBrakeCheckResult == null || brakingResistorData?.MechanicalBrakeCatalogData == null)
		{
			return (null!, string.Empty, string.Empty);
		}

		// Both quantities are converted in one call so that the usage and the nominal capacity
		// print in the same unit.
		var (unitId, outputValue, outputValue2) = unitGlobalization.GetOptimalUnitAndValuesInOptimalUnit(brakingResistorData.MechanicalBrakeCheckResult.BrakingEnergy, brakingResistorData.MechanicalBrakeCatalogData.WorkingCapacityPerBrakingOperation, UnitGroupId.BrakingEnergy);
		SZDouble? value = (double.IsInfinity(brakingResistorData.MechanicalBrakeCheckResult.BrakingEnergy.Value) ? new SZDouble(0.0) : new SZDouble(outputValue));
		ModelType? isLinear = brakingResistorData?.MechanicalBrakeCheckResult?.BrakingDetails?.MechanicalSystemModelType;
		// A null model type compares unequal to Undefined, so a missing brake detail counts as not
		// integrated.
		bool isIntegrated = isLinear == ModelType.Undefined;
		// An invalid motion profile or an integrated system gets the neutral None icon; otherwise
		// the icon follows the braking-energy check status, falling back to Unknown when no status
		// exists.
		Func<object> func = (!isMotionProfileValid || isIntegrated) ? (() => formatHelper.GetIcon(CalculationResultType.None)) : (() => formatHelper.GetIcon(formatHelper.ValidResult2CalcResType(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_BrakingEnergy ?? ValidationResult.Unknown)));
		byte[] icon = renderToByteArray(func, defaultResolution);

		_ = new NumericOutputValue(value, UnitGroupId.BrakingEnergy);
		_ = new NumericOutputValue(outputValue2, UnitGroupId.BrakingEnergy);
		string text = ((isMotionProfileValid && (!isIntegrated)) ? formatHelper.FormatValueUnit(outputValue, 3, unitId, unitId) : null);
		string nominalBrakingCapacity = formatHelper.FormatValueUnit(brakingResistorData.MechanicalBrakeCatalogData.WorkingCapacityPerBrakingOperation.Value, 3, UnitGroupId.BrakingEnergy, unitId)!;
		if (withEmergencyStopCheck)
		{
			return (Icon: icon, NominalBrakingCapacity: nominalBrakingCapacity, UsageRateBrakingEnergy: text!);
		}
		// Without the emergency-stop check the usage text is always cleared, and the icon is
		// cleared only when the motion profile is valid, so with an invalid profile the None icon
		// stays.
		if (isMotionProfileValid)
		{
			icon = Array.Empty<byte>();
		}
		text = string.Empty;
		string nominalBrakingCapacity2 = nominalBrakingCapacity;
		return (Icon: icon, NominalBrakingCapacity: nominalBrakingCapacity2, UsageRateBrakingEnergy: text);
	}
}
