/*
 * Calculates the load of a linear feeder whose output is directly linear, so unlike the conveyor
 * variants it works in forces and masses instead of torques and rotary inertia. The constructor
 * reads an extra constant friction force and scales it and the mass by the distribution factors.
 * The force methods add the segment's extra mass and an optional motor weight.
 * CalculateKineticsAtMechanicInput combines gravity, signed friction, static effects and mass
 * times acceleration for each segment.
 */
using Shared.Load.DomainServices.MechanicalSystems.Calculators.LinearOutput.LinearFeeder;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public class LinearFeederCalculator : LinearMechanicsCalculatorBase
{
	protected double FrictionForce { get; init; }

	public LinearFeederCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
		: base(parameterValues, loadDistribution)
	{
		// With no parameters, FrictionForce stays 0 and Mass is left unscaled.
		if (parameterValues == null)
		{
			return;
		}
		FrictionForce = parameterValues.FirstOrDefault((ParameterValue x) => x.Name.Equals("FrictionForce"))?.Value ?? 0.0;
		base.Mass *= GantrySettings.LoadDistributionOfSymmetricLoad;
		FrictionForce *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.Mass *= MainSubSettings.LoadDistributionOfMovingLoad;
		FrictionForce *= MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected override void CalculateKineticsAtMechanicInput(double gravitationalForce, double frictionalForce, LoadSegment? loadSegment)
	{
		if (loadSegment == null)
		{
			return;
		}
		int signOfMovement = CalculatorHelper.GetSignOfMovement(loadSegment);
		// Forces are stored as they are; no radius conversion applies to a linear output.
		loadSegment.StartEffectGravityWithoutEfficiency = loadSegment.EndEffectGravityWithoutEfficiency = gravitationalForce;
		loadSegment.EndEffectGravityRegenerative = gravitationalForce;
		loadSegment.StartEffectGravityRegenerative = gravitationalForce;
		loadSegment.EndEffectGravity = gravitationalForce;
		loadSegment.StartEffectGravity = gravitationalForce;
		// Friction takes the movement direction so that it opposes motion; gravity keeps its own
		// sign.
		double signedFrictionalForce = frictionalForce * signOfMovement;
		loadSegment.StartEffectFrictionWithoutEfficiency = loadSegment.EndEffectFrictionWithoutEfficiency = signedFrictionalForce;
		loadSegment.EndEffectFrictionRegenerative = signedFrictionalForce;
		loadSegment.StartEffectFrictionRegenerative = signedFrictionalForce;
		loadSegment.EndEffectFriction = signedFrictionalForce;
		loadSegment.StartEffectFriction = signedFrictionalForce;
		// This must run before StartEffectStatic and EndEffectStatic are read.
		loadSegment = CalculatorHelper.CalculateStaticEffects(loadSegment);
		double additionalForce = loadSegment.AddForce * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;
		// MaxInertia here is a mass from GetInertiaOfMechanicsAtInput, so acceleration is used
		// without RotationToRadian. Example: 30 kg at 2 with no added force gives 60.
		double startDynamicEffect = loadSegment.MaxInertia * loadSegment.StartAcceleration + additionalForce;
		double endDynamicEffect = loadSegment.MaxInertia * loadSegment.EndAcceleration + additionalForce;
		loadSegment.StartEffect = loadSegment.StartEffectStatic + startDynamicEffect;
		loadSegment.EndEffect = loadSegment.EndEffectStatic + endDynamicEffect;
		loadSegment = CalculatorHelper.AdjustEffectsAccordingToPauseTime(loadSegment);
	}

	protected override double GetInertiaOfMechanicsAtInput(LoadSegment? loadSegment, double? motorWeight = null)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		// A missing motor weight counts as 0.
		double motorWeightValue = motorWeight.GetValueOrDefault();
		return GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad + motorWeightValue;
	}

	protected override double CalculateFrictionForceByMasses(LoadSegment? loadSegment, double angle, double? motorWeight = null, double? attractionForce = null)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		double motorWeightValue = motorWeight.GetValueOrDefault();
		double attractionForceValue = attractionForce.GetValueOrDefault();
		// Example: 10 kg of frictional mass, no motor or attraction force, angle 0,
		// GravitationalAcceleration 9.81 and FrictionCoefficient 0.1 give 10 × 9.81 × 1 × 0.1 =
		// 9.81; AdditionalCounterForce and FrictionForce are then added on top.
		return ((GetFrictionalMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad + motorWeightValue) * GravitationalAcceleration * Math.Cos(angle.AngleToRadian()) + attractionForceValue) * FrictionCoefficient + AdditionalCounterForce + FrictionForce;
	}

	protected override double CalculateGravitationalForce(LoadSegment? loadSegment, double angle, double? motorWeight = null)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		double motorWeightValue = motorWeight.GetValueOrDefault();
		double loadGravitationalForce = (GetGravitationalMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad + motorWeightValue) * Math.Sin(angle.AngleToRadian()) * GravitationalAcceleration;
		double counterWeightForce = CounterWeight * Math.Sin(AngleCounterWeight.AngleToRadian()) * GravitationalAcceleration;
		// Example at 90°: 10 kg gives 98.1 with GravitationalAcceleration 9.81. A 4 kg
		// counterweight at 90° subtracts 39.24, leaving 58.86 before WeightCompensation is
		// subtracted.
		return loadGravitationalForce - counterWeightForce - WeightCompensation;
	}

	protected override double GetGravitationalMasses()
	{
		return base.Payload + base.Mass;
	}

	public override double GetAntiSlipAccelerationLimit()
	{
		return 0.0;
	}

	protected override double GetDistancePerRotation()
	{
		// Fixed at 1 instead of being derived from a diameter; this calculator reads no drive
		// geometry.
		return 1.0;
	}

	protected override double GetTraversingDistance(List<LoadSegment> loadSegmentList)
	{
		// The traversing distance comes from the linear-feeder TraversingDistanceCalculator
		// instead of the base computation.
		return TraversingDistanceCalculator.GetTraversingDistance(loadSegmentList);
	}
}
