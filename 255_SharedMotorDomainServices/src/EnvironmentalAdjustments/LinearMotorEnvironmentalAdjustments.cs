/*
 * Turns a linear motor's product data and curve content into adjusted operating data for a given
 * voltage, air gap and cover. A max curve is built through the injected curve-builder factory with
 * the injected derater. A flat continuous curve is derived and clipped to it, and a second max
 * curve is built when supply fluctuations apply. Velocities, forces and the derated attraction
 * force are then read off those curves. The derater supplies the vertical factor for continuous
 * and thermal static force, and the horizontal factor stored with the curves.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.MotorCalculationLinear;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class LinearMotorEnvironmentalAdjustments : ILinearMotorEnvironmentalAdjustments
{
	public ICurveBuilderFactory CurveBuilderFactory { get; }

	public IDerater Derater { get; }

	public LinearMotorEnvironmentalAdjustments(ICurveBuilderFactory curveBuilderFactory, IDerater derater)
	{
		CurveBuilderFactory = curveBuilderFactory;
		Derater = derater;
	}

	public LinearMotorDataAdjusted DetermineAdjustedMotorData(LinearMotorDataForEnvironmentalAdjustments productData, IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent motorCurveDataContentForStf, IMotorOrDriveSystemVoltageData voltageData, LinearMotorDimSpecs dimSpecs, int? coverType)
	{
		// Only voltageData is guarded; productData is a struct, and the other arguments fail on
		// first use if null.
		Precondition.IsNotNull(voltageData, "voltageData");
		double voltageForOperationalDataAndCurves = voltageData.VoltageForOperationalDataAndCurves;
		double verticalDeratingFactor = Derater.GetVerticalDeratingFactor();
		double voltageCorrectionFactor = MotorEnvironmentalAdjustments.DetermineVoltageCorrectionFactor(voltageForOperationalDataAndCurves, productData.ReferenceVoltageMotor.Value, motorCurveDataContent.GetMainCurveData().MaxShiftFactor.Value);
		LinearMotorCurvesAdjusted motorCurves = BuildMotorCurves(productData, motorCurveDataContent, motorCurveDataContentForStf, voltageData, voltageCorrectionFactor);
		// Velocity where each curve returns to its standstill force; see
		// GetVelocityAtForceAdjusted.
		double continuousVelocityAtForce = GetVelocityAtForceAdjusted(motorCurves.ContinuousCurveAccessor);
		double maxVelocityAtForce = GetVelocityAtForceAdjusted(motorCurves.MaxCurveAccessor);
		double continuousMaxForce = motorCurves.ContinuousCurveAccessor.GetMaxY();
		// A missing thermal static force gives 0; otherwise, for example, 100 with a vertical
		// factor of 0.9 gives 90.
		double thermalStaticForce = productData.ThermalStaticForce?.Value * verticalDeratingFactor ?? 0.0;
		double maxForce = motorCurves.MaxCurveAccessor.GetMaxY();
		double maxVelocity = motorCurves.MaxCurveAccessor.GetMaxX();
		// Both calls compute the actual gap with the same arguments; a null dimSpecs passes a null
		// air gap to the calculator.
		double attractionForceDerated = GetAttractionForceDerated(productData.DeratingCurveAirGapAttractionForce, productData.AttractionForce.Value, productData.NominalAirGap.Value, dimSpecs?.AirGap, productData.AirGapOffsetCover, coverType);
		double airGap = AirGapCalculator.CalculateAirGap(productData.NominalAirGap.Value, dimSpecs?.AirGap, productData.AirGapOffsetCover, coverType);
		return new LinearMotorDataAdjusted(motorCurves, continuousVelocityAtForce, maxVelocityAtForce, continuousMaxForce, thermalStaticForce, maxForce, maxVelocity, attractionForceDerated, airGap);
	}

	internal LinearMotorCurvesAdjusted BuildMotorCurves(LinearMotorDataForEnvironmentalAdjustments productData, IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent motorCurveDataContentForStf, IMotorOrDriveSystemVoltageData voltageData, double voltageCorrectionFactorKu)
	{
		ICurve2DAccessor maxCurve = BuildMaxCurveAdjusted(productData, motorCurveDataContent, voltageData.VoltageForOperationalDataAndCurves);
		// The continuous curve depends on the max curve's top velocity, so the max curve must be
		// built first.
		ICurve2DAccessor continuousCurve = BuildContinuousCurveAdjusted(motorCurveDataContent, Derater, maxCurve);
		ICurve2DAccessor maxCurveWithFluctuations = null;
		// The fluctuation curve is built from the STF curve content only when fluctuations are
		// reported and that content is supplied; otherwise it stays null.
		if (voltageData.HasSupplyFluctuations && motorCurveDataContentForStf != null)
		{
			MotorEnvironmentalAdjustments.DetermineVoltageCorrectionFactor(voltageData.VoltageForCurveWithFluctuations, productData.ReferenceVoltageMotor.Value, motorCurveDataContent.GetMainCurveData().MaxShiftFactor.Value);
			maxCurveWithFluctuations = BuildMaxCurveAdjusted(productData, motorCurveDataContentForStf, voltageData.VoltageForCurveWithFluctuations);
		}
		double horizontalDeratingFactor = Derater.GetHorizontalDeratingFactor();
		// Both forces are the same continuous-curve maximum.
		double continuousMaxForce = continuousCurve.GetMaxY();
		double continuousMaxForceForRating = continuousCurve.GetMaxY();
		return new LinearMotorCurvesAdjusted(continuousCurve, maxCurve, maxCurveWithFluctuations, horizontalDeratingFactor, continuousMaxForce, continuousMaxForceForRating);
	}

	internal static ICurve2DAccessor BuildContinuousCurveAdjusted(IMotorCurveDataContent motorCurveDataContent, IDerater derater, ICurve2DAccessor maxCurve)
	{
		// A flat line at reference force × vertical factor, from 0 to the max curve's top
		// velocity, clipped to the max curve and stripped of redundant points. For example, a
		// reference of 1000 with a factor of 0.9 gives 900 throughout.
		double continuousForce = motorCurveDataContent.GetMainCurveData().ContinuousCurve.ReferenceValue_Y.Value * derater.GetVerticalDeratingFactor();
		Curve2D continuousCurve = new Curve2D();
		continuousCurve.AddPoint(0.0, continuousForce);
		continuousCurve.AddPoint(maxCurve.GetMaxX(), continuousForce);
		return MotorEnvironmentalAdjustments.LimitContinuousCurveToMaxCurve(continuousCurve, maxCurve).RemoveRedundantPoints();
	}

	internal ICurve2DAccessor BuildMaxCurveAdjusted(LinearMotorDataForEnvironmentalAdjustments productData, IMotorCurveDataContent motorCurveDataContent, double terminalVoltage)
	{
		// The curve spans velocity 0 to the product's max velocity at the given terminal voltage,
		// with Synchron technology and this instance's derater passed to the builder.
		return CurveBuilderFactory.Create4Max(motorCurveDataContent, MotorTechnology.Synchron, productData.HasInterpolationCurve, terminalVoltage).Build(0.0, productData.MaxVelocity.Value, Derater);
	}

	/// <summary>
	/// Returns the last velocity at which the curve's force equals its force at 0. It returns 0 for
	/// a null curve, when there is no value at 0, or when fewer than two velocities match. For
	/// example, if the matches are 0 and 2.5, it returns 2.5.
	/// </summary>
	internal static double GetVelocityAtForceAdjusted(ICurve2DAccessor adjustedCurve)
	{
		if (adjustedCurve == null)
		{
			return 0.0;
		}
		if (!adjustedCurve.TryGetYFromX(0.0, 0.0, out var forceAtStandstill))
		{
			return 0.0;
		}
		var (found, velocities) = adjustedCurve.GetXFromY(forceAtStandstill);
		if (!found || velocities.Count < 2)
		{
			return 0.0;
		}
		return velocities[velocities.Count - 1];
	}

	/// <summary>
	/// Uses the same percentage lookup as the derater but on the attraction-force curve. For
	/// example, a gap of 1.5 over nominal 1.0 looks up 150, and a factor of 0.7 turns 2000 into
	/// 1400.
	/// </summary>
	public static double GetAttractionForceDerated(CurveData2D deratingCurveAirGapAttractionForce, double attractionForce, double nominalAirGap, double? airGap, double? airGapOffsetCover, int? coverType)
	{
		double actualAirGap = AirGapCalculator.CalculateAirGap(nominalAirGap, airGap, airGapOffsetCover, coverType);
		Curve2D deratingCurve = new Curve2D(deratingCurveAirGapAttractionForce, 1.0, 1.0);
		double airGapPercent = actualAirGap * 100.0 / nominalAirGap;
		double roundedAirGapPercent = Siemens.Sizer.Significance.Significance.RoundToSigDigits(airGapPercent, 3).Item1;
		deratingCurve.TryGetYFromX(airGapPercent, roundedAirGapPercent, out var deratingFactor);
		return attractionForce * deratingFactor;
	}
}
