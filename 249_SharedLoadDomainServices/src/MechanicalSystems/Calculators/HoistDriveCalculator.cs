/*
 * Hoist variant of the conveyor calculator, in which the load hangs on a rope with a given
 * reeving. Every torque and the travel per revolution are divided by the reeving, and the inertia
 * at the drive is divided by its square. With reeving 2, torque halves and inertia drops to a
 * quarter. The whole mass counts as gravitational load and none as frictional.
 */
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public class HoistDriveCalculator : ConveyorCalculatorBase
{
	protected double Reeving { get; init; }

	public HoistDriveCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
		: base(parameterValues, loadDistribution)
	{
		// Set before the null check, so a hoist is always treated as moving vertically.
		base.Angle = 90.0;
		if (parameterValues == null)
		{
			Reeving = 1.0;
			return;
		}
		// A missing entry or value gives reeving 1, which leaves every divided quantity unchanged.
		Reeving = parameterValues.FirstOrDefault((ParameterValue x) => x.Name.Equals("Reeving"))?.Value ?? 1.0;
		base.Mass *= GantrySettings.LoadDistributionOfSymmetricLoad;
		InertiaWheel *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.FrictionTorque *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.Mass *= MainSubSettings.LoadDistributionOfMovingLoad;
		InertiaWheel *= MainSubSettings.LoadDistributionOfMovingLoad;
		base.FrictionTorque *= MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected override double CalculateGraviationalTorque(double gravitationalFroce)
	{
		return RadiusDrive * gravitationalFroce / Reeving;
	}

	protected override double CalculateFrictionalTorque(double frictionalForce)
	{
		return (frictionalForce * RadiusDrive + base.FrictionTorque) / Reeving;
	}

	protected override double CalculateAdditionalEffects(LoadSegment? loadSegment)
	{
		return base.CalculateAdditionalEffects(loadSegment) / Reeving;
	}

	protected override double GetInertiaOfMechanicsAtInput(LoadSegment? loadSegment, double? motorWeight = null)
	{
		double linearMassInertia = (GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * Math.Pow(RadiusDrive, 2.0);
		double wheelsInertia = NumberOfWheels * InertiaWheel;
		double loadSideInertia = AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
		// Inertia is reflected through the ratio squared. Example: 0.08 kg·m² with reeving 2 gives
		// 0.02 kg·m².
		return (linearMassInertia + wheelsInertia + loadSideInertia) / Math.Pow(Reeving, 2.0);
	}

	protected override double GetGravitationalMasses()
	{
		// The frictional mass read by the base constructor is used here as the gravitational mass.
		return FrictionalMass + base.Payload;
	}

	protected override double GetFrictionalMasses()
	{
		// Returns zero, so the hoist's masses reach the calculation only through
		// GetGravitationalMasses.
		return 0.0;
	}

	protected override double GetDistancePerRotation()
	{
		// Example: 0.3142 per drive revolution with reeving 2 gives 0.1571 of load travel.
		return DistancePerRotation / Reeving;
	}
}
