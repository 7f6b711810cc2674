/*
 * Travelling-trolley variant of the conveyor calculator that splits the moving mass into the
 * trolley body, one motor and the wheels. The constructor reads these values, clamping negative or
 * missing ones to 0, and derives each wheel's mass from its inertia. It then scales masses, wheel
 * inertia and fixed friction torque by the distribution factors. Moving, gravitational and
 * frictional masses are each built from different parts. The anti-slip limit is the configured
 * acceleration limit.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public class TravellingTrolleyCalculator : ConveyorCalculatorBase
{
	protected double InternalMassWithoutMotors { get; init; }

	protected double MassOfOneMotor { get; init; }

	protected double MassOfOneWheel { get; init; }

	protected double AccelerationLimit { get; init; }

	protected double StaticCoefficientOfFriction { get; init; }

	public TravellingTrolleyCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
		: base(parameterValues, loadDistribution)
	{
		if (parameterValues == null)
		{
			return;
		}
		foreach (ParameterValue item in parameterValues)
		{
			// Every value is clamped to at least 0, and a later duplicate overwrites an earlier
			// one.
			switch (item.Name)
			{
			case "MassOfOneMotor":
				MassOfOneMotor = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
				break;
			case "Mass":
				// The "Mass" parameter sets the body mass without motors here.
				InternalMassWithoutMotors = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
				break;
			case "NumberOfWheels":
				// Overrides the base reading: here a missing value gives 0 wheels instead of 2.
				NumberOfWheels = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
				break;
			case "StaticCoefficientOfFriction":
				StaticCoefficientOfFriction = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
				break;
			case "AccelerationLimit":
				AccelerationLimit = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
				break;
			}
		}
		// Inverts the solid-disc relation J = m·r²/2. It runs before InertiaWheel is scaled, so it
		// uses the unscaled inertia. Example: 0.001 kg·m² at radius 0.05 gives 0.8 kg.
		MassOfOneWheel = 2.0 * InertiaWheel / Math.Pow(RadiusDrive, 2.0);
		InternalMassWithoutMotors *= GantrySettings.LoadDistributionOfSymmetricLoad;
		InertiaWheel *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.FrictionTorque *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.Mass *= MainSubSettings.LoadDistributionOfMovingLoad;
		InternalMassWithoutMotors *= MainSubSettings.LoadDistributionOfMovingLoad;
		InertiaWheel *= MainSubSettings.LoadDistributionOfMovingLoad;
		base.FrictionTorque *= MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected override double GetInertiaOfMechanicsAtInput(LoadSegment? loadSegment, double? motorWeight = null)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		double linearMassInertia = (GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * Math.Pow(RadiusDrive, 2.0);
		double wheelsInertia = NumberOfWheels * InertiaWheel;
		return linearMassInertia + wheelsInertia + AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected override double GetLinearMovingMasses()
	{
		// Counts the mass of one motor; wheel mass is left out here and added only in
		// GetGravitationalMasses.
		return InternalMassWithoutMotors + base.Payload + MassOfOneMotor;
	}

	protected override double GetGravitationalMasses()
	{
		return GetLinearMovingMasses() + NumberOfWheels * MassOfOneWheel;
	}

	protected override double GetFrictionalMasses()
	{
		// Uses the base Mass instead of InternalMassWithoutMotors, and leaves out the wheel mass.
		return base.Mass + base.Payload + MassOfOneMotor;
	}

	protected override double GetDistancePerRotation()
	{
		return DistancePerRotation;
	}

	public override double GetAntiSlipAccelerationLimit()
	{
		return AccelerationLimit;
	}
}
