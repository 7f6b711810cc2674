/*
 * Collects the rotary-motor values used by environmental adjustments into one struct. It copies
 * from a MotorProductData's BasicData and OperationalData, plus two items from the curve content:
 * whether secondary curve data exists and the main curve's reference voltage. Setters are
 * internal, so outside this assembly InitMotorDataForEnvironmentalAdjustments is the only way to
 * fill it. Every field is copied directly, without casts or range checks.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Type = Shared.Motor.DomainModel.Enums.Type;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public struct MotorDataForEnvironmentalAdjustments
{
	public CurveData3D DeratingCurveTorque { readonly get; internal set; }

	public CurveData3D DeratingCurveRotationSpeed { readonly get; internal set; }

	public DeratingType DeratingType { readonly get; internal set; }

	public MotorTechnology MotorTechnology { readonly get; internal set; }

	public Type Type { readonly get; internal set; }

	public CoolingMethod CoolingMethod { readonly get; internal set; }

	public bool HasInterpolationCurve { readonly get; internal set; }

	public SZDouble MaxCurrent { readonly get; internal set; }

	public SZDouble MaxSpeed { readonly get; internal set; }

	/// <summary>
	/// This and the following nullable fields may hold no value, so readers must allow for that.
	/// </summary>
	public SZDouble? MaxSpeedWithoutVpmInv410V { readonly get; internal set; }

	public SZDouble? MaxSpeedWithoutVpmInv820V { readonly get; internal set; }

	public bool? AllowsVpm { readonly get; internal set; }

	public SZDouble? MaxTorque { readonly get; internal set; }

	/// <summary>
	/// Three reference voltages from different places: this one from operational data for the rated
	/// current, the next from the main curve data, and the third from the motor's operational data.
	/// </summary>
	public SZDouble? ReferenceVoltage4RatedCurrent { readonly get; internal set; }

	public SZDouble ReferenceVoltageContinuousCurve { readonly get; internal set; }

	public SZDouble ReferenceVoltageMotor { readonly get; internal set; }

	public SZDouble RatedSpeed { readonly get; internal set; }

	public SZDouble RatedTorque { readonly get; internal set; }

	public SZDouble RatedCurrent { readonly get; internal set; }

	public SZDouble? StallCurrent { readonly get; internal set; }

	public SZDouble? MagnetisingCurrent { readonly get; internal set; }

	public SZDouble? ThermalStaticTorque { readonly get; internal set; }

	public SZDouble? CurrentInterpolationPoint1 { readonly get; internal set; }

	public SZDouble? CurrentInterpolationPoint2 { readonly get; internal set; }

	public static MotorDataForEnvironmentalAdjustments InitMotorDataForEnvironmentalAdjustments(MotorProductData motorData, IMotorCurveDataContent motorCurveDataContent)
	{
		// Checking both arguments first makes a null fail with ArgumentNullException naming the
		// argument, rather than partway through the initializer; nested members such as BasicData
		// are not checked.
		if (motorData == null)
		{
			throw new System.ArgumentNullException("motorData");
		}
		if (motorCurveDataContent == null)
		{
			throw new System.ArgumentNullException("motorCurveDataContent");
		}
		// All 24 fields are set. Only HasInterpolationCurve and ReferenceVoltageContinuousCurve
		// come from the curve content. The two interpolation currents come from
		// OperationalData.CurrentInterpolationData, so that member must be non-null.
		return new MotorDataForEnvironmentalAdjustments
		{
			DeratingCurveTorque = motorData.BasicData.DeratingCurveTorque,
			DeratingCurveRotationSpeed = motorData.BasicData.DeratingCurveRotationSpeed,
			DeratingType = motorData.BasicData.DeratingType,
			MotorTechnology = motorData.BasicData.MotorTechnology,
			Type = motorData.BasicData.Type,
			CoolingMethod = motorData.BasicData.CoolingMethod,
			HasInterpolationCurve = motorCurveDataContent.HasSecondaryCurveData(),
			MaxCurrent = motorData.OperationalData.MaxCurrent,
			MaxSpeed = motorData.OperationalData.MaxSpeed,
			MaxSpeedWithoutVpmInv410V = motorData.OperationalData.MaxSpeedInv_410,
			MaxSpeedWithoutVpmInv820V = motorData.OperationalData.MaxSpeedInv_820,
			AllowsVpm = motorData.OperationalData.Allow_vpm,
			MaxTorque = motorData.OperationalData.MaxTorque,
			ReferenceVoltage4RatedCurrent = motorData.OperationalData.ReferenceVoltage4RatedCurrent,
			ReferenceVoltageContinuousCurve = motorCurveDataContent.GetMainCurveData().ReferenceVoltage,
			ReferenceVoltageMotor = motorData.OperationalData.ReferenceVoltage,
			RatedSpeed = motorData.OperationalData.RatedSpeed,
			RatedTorque = motorData.OperationalData.RatedTorque,
			RatedCurrent = motorData.OperationalData.RatedCurrent,
			StallCurrent = motorData.OperationalData.StallCurrent,
			MagnetisingCurrent = motorData.OperationalData.MagnetisingCurrent,
			ThermalStaticTorque = motorData.OperationalData.StaticTorqueThermal,
			CurrentInterpolationPoint1 = motorData.OperationalData.CurrentInterpolationData.CurrentPoint1,
			CurrentInterpolationPoint2 = motorData.OperationalData.CurrentInterpolationData.CurrentPoint2
		};
	}
}
