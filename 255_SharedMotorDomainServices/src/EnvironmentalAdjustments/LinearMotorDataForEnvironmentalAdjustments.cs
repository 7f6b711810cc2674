/*
 * Gathers the linear-motor values used by environmental adjustments into one struct, copied from a
 * LinearMotorProductData's OpData and BasicData plus a flag from the curve content. Setters are
 * internal, so code outside this assembly can only read the struct.
 * LinearMotorEnvironmentalAdjustments reads the reference voltage, max velocity, thermal static
 * force, attraction force, nominal air gap, cover offset and air-gap attraction curve from it.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public struct LinearMotorDataForEnvironmentalAdjustments
{
	public CurveData3D DeratingCurveMotorForce { readonly get; internal set; }

	public CoolingMethodLinearMotor CoolingMethod { readonly get; internal set; }

	/// <summary>
	/// True when the curve content has secondary curve data; passed on to the max-curve builder.
	/// </summary>
	public bool HasInterpolationCurve { readonly get; internal set; }

	public SZDouble MaxCurrent { readonly get; internal set; }

	public SZDouble MaxVelocity { readonly get; internal set; }

	public SZDouble MaxForce { readonly get; internal set; }

	public SZDouble ReferenceVoltageMotor { readonly get; internal set; }

	public SZDouble RatedCurrent { readonly get; internal set; }

	public SZDouble? StallCurrent { readonly get; internal set; }

	public SZDouble? ThermalStaticForce { readonly get; internal set; }

	public SZDouble AttractionForce { readonly get; internal set; }

	/// <summary>
	/// Basis for air-gap percentages: actual gap × 100 / this value is the x looked up on the
	/// attraction-force derating curve.
	/// </summary>
	public SZDouble NominalAirGap { readonly get; internal set; }

	/// <summary>
	/// Handed, with the cover type, to AirGapCalculator.CalculateAirGap when the actual air gap is
	/// worked out.
	/// </summary>
	public double? AirGapOffsetCover { readonly get; internal set; }

	public CurveData2D DeratingCurveAirGapAttractionForce { readonly get; internal set; }

	/// <summary>
	/// Neither argument is checked, so a null one fails with NullReferenceException on first member
	/// access.
	/// </summary>
	public static LinearMotorDataForEnvironmentalAdjustments InitMotorDataForEnvironmentalAdjustments(LinearMotorProductData motorData, IMotorCurveDataContent motorCurveDataContent)
	{
		// OpData values and the nominal air gap are cast to SZDouble; the cover offset and the
		// attraction-force curve are copied as they are.
		return new LinearMotorDataForEnvironmentalAdjustments
		{
			DeratingCurveMotorForce = motorData.OpData.DeratingCurveForce,
			CoolingMethod = motorData.OpData.CoolingMethod,
			HasInterpolationCurve = motorCurveDataContent.HasSecondaryCurveData(),
			MaxCurrent = (SZDouble)motorData.OpData.I_Max,
			MaxVelocity = (SZDouble)motorData.OpData.V_Max,
			MaxForce = (SZDouble)motorData.OpData.F_Max,
			ReferenceVoltageMotor = (SZDouble)motorData.OpData.RefVoltage,
			RatedCurrent = (SZDouble)motorData.OpData.I_Rated,
			StallCurrent = (SZDouble)motorData.OpData.I_0,
			ThermalStaticForce = (SZDouble)motorData.OpData.F_0_Thermal,
			AttractionForce = (SZDouble)motorData.OpData.F_Attr,
			NominalAirGap = (SZDouble)motorData.BasicData.AirGap,
			AirGapOffsetCover = motorData.BasicData.AirGapOffsetCover,
			DeratingCurveAirGapAttractionForce = motorData.BasicData.DeratingAirGapAttractionForce
		};
	}
}
