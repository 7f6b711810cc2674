/*
 * Roller-conveyor variant of the conveyor calculator that adds roller inertia and chain-loop
 * losses. The constructor reads roller count and inertia, plus the efficiency per chain loop and
 * the number of loops. It combines these with the base efficiency, then scales mass, wheel inertia
 * and fixed friction torque by the distribution factors. GetTotalEfficiency reports the combined
 * value.
 */
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public class RollerConveyorCalculator : ConveyorCalculatorBase
{
	protected double NumberOfRollers { get; init; }

	protected double RollerMomentOfInertia { get; init; }

	protected double EfficiencyOfOneChainLoop { get; init; } = 1.0;

	protected double NumberOfChainLoops { get; init; }

	protected double EfficiencyMechanicalSystem { get; init; }

	public RollerConveyorCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
		: base(parameterValues, loadDistribution)
	{
		if (parameterValues == null)
		{
			// Without parameters no chain losses apply, and the base efficiency is used as it is.
			EfficiencyMechanicalSystem = Efficiency;
			return;
		}
		foreach (ParameterValue item in parameterValues)
		{
			switch (item.Name)
			{
			case "NumberOfRollers":
				NumberOfRollers = item.Value ?? 2.0;
				break;
			case "InertiaRoller":
				RollerMomentOfInertia = ((item.Value.HasValue && Compare.Double.IsGreaterOrEqual(item.Value.Value, 0.0)) ? item.Value.Value : 0.0);
				break;
			case "EfficiencyOfOneChainLoop":
				// Only values in (0, 1] are accepted; anything else, or no value, gives 1, meaning
				// no loss per loop.
				EfficiencyOfOneChainLoop = ((item.Value.HasValue && Compare.Double.IsGreater(item.Value.Value, 0.0) && Compare.Double.IsLowerOrEqual(item.Value.Value, 1.0)) ? item.Value.Value : 1.0);
				break;
			case "NumberOfChainLoops":
				NumberOfChainLoops = item.Value ?? 2.0;
				break;
			}
		}
		// Example: Efficiency 0.95, loop efficiency 0.98 and 2 loops give 0.95 × 0.9604 ≈ 0.912.
		// With no loop entry, NumberOfChainLoops is 0 and the factor is 1.
		EfficiencyMechanicalSystem = Efficiency * Math.Pow(EfficiencyOfOneChainLoop, NumberOfChainLoops);
		base.Mass *= GantrySettings.LoadDistributionOfSymmetricLoad;
		InertiaWheel *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.FrictionTorque *= GantrySettings.LoadDistributionOfSymmetricLoad;
		base.Mass *= MainSubSettings.LoadDistributionOfMovingLoad;
		InertiaWheel *= MainSubSettings.LoadDistributionOfMovingLoad;
		base.FrictionTorque *= MainSubSettings.LoadDistributionOfMovingLoad;
	}

	protected override double GetInertiaOfMechanicsAtInput(LoadSegment? loadSegment, double? motorWeight = null)
	{
		// The base result is 0 for a null segment, but roller inertia is still added; motorWeight
		// is not passed on.
		return base.GetInertiaOfMechanicsAtInput(loadSegment) + NumberOfRollers * RollerMomentOfInertia;
	}

	protected override double GetTotalEfficiency()
	{
		return EfficiencyMechanicalSystem;
	}

	protected override double GetGravitationalMasses()
	{
		return FrictionalMass + base.Payload;
	}
}
