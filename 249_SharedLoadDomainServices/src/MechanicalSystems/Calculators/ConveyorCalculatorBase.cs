/*
 * Converts the linear load of a wheel- or drum-driven conveyor into torque and inertia at the
 * drive shaft, as a base for several LinearMechanicsCalculatorBase variants. The constructor reads
 * drive geometry and wheel data from the named parameter list and derives the drive radius and the
 * travel per revolution. The torque, additional-effect and inertia methods then scale forces and
 * masses by that radius. CalculateKineticsAtMechanicInput runs these steps for each load segment.
 * Subclasses override single steps, such as reeving, roller inertia or the mass split, and reuse
 * the rest of that sequence.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public abstract class ConveyorCalculatorBase : LinearMechanicsCalculatorBase
{
	protected double NumberOfWheels { get; init; }

	protected double DiameterDrive { get; init; }

	protected double InertiaWheel { get; init; }

	protected double FrictionalMass { get; init; }

	protected double DistancePerRotation { get; init; }

	protected double RadiusDrive { get; init; }

	protected ConveyorCalculatorBase(IList<Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ParameterValue> parameterValues, Shared.Load.DomainModel.LoadDistribution loadDistribution) : base(parameterValues, loadDistribution)
	{
		// FrictionalMass starts as the base Mass, so it falls back to that value when no
		// "FrictionalMass" parameter is given; the distribution factors are applied only after the
		// loop.
		FrictionalMass = Mass;
		// Fallback used when no "DiameterDrive" parameter is present; DistancePerRotation and
		// RadiusDrive are derived from it here and recomputed if the parameter is found.
		DiameterDrive = 0.01;
		DistancePerRotation = DiameterDrive * Math.PI;
		RadiusDrive = DiameterDrive / 2.0;
		if (parameterValues == null)
		{
			return;
		}
		// Unknown names are ignored, and if a name appears twice its last value wins.
		foreach (Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ParameterValue item in parameterValues)
		{
			string name = item.Name;
			if (!(name == "NumberOfWheels"))
			{
				if (!(name == "DiameterDrive"))
				{
					if (name == "InertiaWheel")
					{
						// A missing or negative wheel inertia becomes 0.
						InertiaWheel = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
					}
					else if (name == "FrictionalMass")
					{
						FrictionalMass = item.Value ?? 0.0;
					}
				}
				else
				{
					// Example: a value of 0.1 gives DistancePerRotation ≈ 0.3142 and RadiusDrive
					// 0.05.
					DiameterDrive = item.Value ?? 0.01;
					DistancePerRotation = DiameterDrive * Math.PI;
					RadiusDrive = DiameterDrive / 2.0;
				}
			}
			else
			{
				// An entry with no value gives 2 wheels; with no entry at all, NumberOfWheels
				// stays 0.
				NumberOfWheels = item.Value ?? 2.0;
			}
		}
		// This is skipped when parameterValues is null, so FrictionalMass then stays the unscaled
		// Mass.
		FrictionalMass *= GantrySettings.LoadDistributionOfSymmetricLoad;
		FrictionalMass *= MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected virtual double CalculateGraviationalTorque(double gravitationalFroce)
	{
		return RadiusDrive * gravitationalFroce;
	}

	protected virtual double CalculateFrictionalTorque(double frictionalForce)
	{
		// The fixed FrictionTorque is added after the force is converted to torque, so the radius
		// does not scale it.
		return frictionalForce * RadiusDrive + base.FrictionTorque;
	}

	protected virtual double CalculateAdditionalEffects(LoadSegment? loadSegment)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		// Example: AddForce 100, AddTorque 2, both factors 1, RadiusDrive 0.05 and negative
		// movement give -1 × (100 × 0.05 + 2) = -7.
		return (double)CalculatorHelper.GetSignOfMovement(loadSegment) * (loadSegment.AddForce * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad * RadiusDrive + loadSegment.AddTorque * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad);
	}

	protected override void CalculateKineticsAtMechanicInput(double gravitationalForce, double frictionalForce, LoadSegment? loadSegment)
	{
		int signOfMovement = CalculatorHelper.GetSignOfMovement(loadSegment);
		double gravitationalTorque = CalculateGraviationalTorque(gravitationalForce);
		// Gravity torque keeps its own sign, while friction torque below is multiplied by the
		// movement direction so that it opposes motion.
		loadSegment.StartEffectGravityWithoutEfficiency = loadSegment.EndEffectGravityWithoutEfficiency = gravitationalTorque;
		loadSegment.EndEffectGravityRegenerative = gravitationalTorque;
		loadSegment.StartEffectGravityRegenerative = gravitationalTorque;
		loadSegment.EndEffectGravity = gravitationalTorque;
		loadSegment.StartEffectGravity = gravitationalTorque;
		double frictionalTorque = CalculateFrictionalTorque(frictionalForce) * signOfMovement;
		loadSegment.StartEffectFrictionWithoutEfficiency = loadSegment.EndEffectFrictionWithoutEfficiency = frictionalTorque;
		loadSegment.EndEffectFrictionRegenerative = frictionalTorque;
		loadSegment.StartEffectFrictionRegenerative = frictionalTorque;
		loadSegment.EndEffectFriction = frictionalTorque;
		loadSegment.StartEffectFriction = frictionalTorque;
		// Static effects must be computed before StartEffectStatic and EndEffectStatic are read
		// below.
		loadSegment = CalculatorHelper.CalculateStaticEffects(loadSegment);
		double additionalEffects = CalculateAdditionalEffects(loadSegment);
		// Acceleration goes through RotationToRadian because MaxInertia is a rotary inertia at the
		// drive; the additional effects are added unchanged to both the start and the end value.
		double startDynamicEffect = loadSegment.MaxInertia * loadSegment.StartAcceleration.RotationToRadian() + additionalEffects;
		double endDynamicEffect = loadSegment.MaxInertia * loadSegment.EndAcceleration.RotationToRadian() + additionalEffects;
		loadSegment.StartEffect = loadSegment.StartEffectStatic + startDynamicEffect;
		loadSegment.EndEffect = loadSegment.EndEffectStatic + endDynamicEffect;
		// The pause-time adjustment runs last, once StartEffect and EndEffect are final.
		loadSegment = CalculatorHelper.AdjustEffectsAccordingToPauseTime(loadSegment);
	}

	protected override double GetInertiaOfMechanicsAtInput(LoadSegment? loadSegment, double? motorWeight = null)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		// Example: 20 kg of moving mass, no added mass and RadiusDrive 0.05 give 20 × 0.0025 =
		// 0.05 kg·m².
		double linearMassInertia = (GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * Math.Pow(RadiusDrive, 2.0);
		double wheelsInertia = NumberOfWheels * InertiaWheel;
		double loadSideInertia = AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
		return linearMassInertia + wheelsInertia + loadSideInertia;
	}

	protected override double GetFrictionalMasses()
	{
		return FrictionalMass + base.Payload;
	}

	protected override double GetDistancePerRotation()
	{
		return DistancePerRotation;
	}

	public override double GetAntiSlipAccelerationLimit()
	{
		return 0.0;
	}
}
