/*
 * Rack-and-pinion variant of the conveyor calculator. The constructor reads pinion mass, count,
 * cylinder height and density, and scales the base mass by the distribution factors. The inertia
 * at the drive adds InertiaWheel once rather than per wheel, and both Mass and Payload count as
 * gravitational load.
 */
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public class RackAndPinionCalculator : ConveyorCalculatorBase
{
	protected double MassOfOnePinion { get; init; }

	protected double NumberOfPinions { get; init; }

	protected double HeightOfThePinionCylinder { get; init; }

	protected double PinionDensity { get; init; }

	public RackAndPinionCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
		: base(parameterValues, loadDistribution)
	{
		if (parameterValues == null)
		{
			return;
		}
		// A later duplicate overwrites an earlier one. An entry with no value gives 1 pinion; the
		// other missing values give 0.
		foreach (ParameterValue item in parameterValues)
		{
			switch (item.Name)
			{
			case "MassOfOnePinion":
				MassOfOnePinion = item.Value ?? 0.0;
				break;
			case "NumberOfPinions":
				NumberOfPinions = item.Value ?? 1.0;
				break;
			case "HeightOfThePinionCylinder":
				HeightOfThePinionCylinder = item.Value ?? 0.0;
				break;
			case "PinionDensity":
				PinionDensity = item.Value ?? 0.0;
				break;
			}
		}
		base.Mass *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.Mass *= MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected override double GetInertiaOfMechanicsAtInput(LoadSegment? loadSegment, double? motorWeight = null)
	{
		if (loadSegment == null)
		{
			return 0.0;
		}
		double linearMassInertia = (GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * Math.Pow(RadiusDrive, 2.0);
		double loadSideInertia = AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
		// Example: 50 kg of moving mass, RadiusDrive 0.05, InertiaWheel 0.001 and nothing else
		// give 0.125 + 0.001 = 0.126 kg·m².
		return linearMassInertia + InertiaWheel + loadSideInertia;
	}

	protected override double GetGravitationalMasses()
	{
		return base.Mass + base.Payload;
	}
}
