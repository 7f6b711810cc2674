/*
 * Feed-drive variant of the conveyor calculator that keeps the base torque and inertia formulas
 * and changes only inputs in its constructor: it adds the carriage mass to the payload and scales
 * wheel inertia and fixed friction torque by the symmetric-load and moving-load distribution
 * factors.
 */
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators;

public class FeedDriveCalculator : ConveyorCalculatorBase
{
	public FeedDriveCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution)
		: base(parameterValues, loadDistribution)
	{
		if (parameterValues != null)
		{
			double massOfCarriage = parameterValues.FirstOrDefault((ParameterValue x) => x.Name.Equals("MassOfCarriage"))?.Value ?? 0.0;
			base.Payload += massOfCarriage * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
			InertiaWheel *= GantrySettings.LoadDistributionOfSymmetricLoad;
			base.FrictionTorque *= GantrySettings.LoadDistributionOfSymmetricLoad;
			InertiaWheel *= MainSubSettings.LoadDistributionOfMovingLoad;
			base.FrictionTorque *= MainSubSettings.LoadDistributionOfMovingLoad;
		}
	}
}
