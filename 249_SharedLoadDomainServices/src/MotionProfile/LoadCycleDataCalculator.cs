/*
 * Turns a load cycle into the input load of a mechanical system. The short overload forwards to
 * the full one with no motor weight and no attraction force. The full overload stops with null
 * when the load cycle or the parameter values are missing. It also returns null when the factory
 * yields no calculator for the parameters, definition and load distribution. Otherwise it builds
 * the gear list from the transmission and lets the calculator derive the load from the cycle, the
 * gears and the optional values.
 */
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MechanicalSystems.Calculators.Transmissions;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.MotionProfile
{

	public static class LoadCycleDataCalculator
	{
		public static LoadCycleData CalculateMechanicalSystem(IList<ParameterValue> parameterValues,
			LoadCycleData loadCycleInput,
			Transmission transmission,
			MechanicalSystemDefinition mechanicalSystemDefinition,
			LoadDistribution loadDistribution)
		{
			// Both optional values are passed as null, so this overload never supplies a motor
			// weight or an attraction force.
			return CalculateMechanicalSystem(parameterValues, loadCycleInput, transmission, mechanicalSystemDefinition, loadDistribution,
				null,
				null);
		}
		public static LoadCycleData CalculateMechanicalSystem(IList<ParameterValue> parameterValues,
			LoadCycleData loadCycleInput,
			Transmission transmission,
			MechanicalSystemDefinition mechanicalSystemDefinition,
			LoadDistribution loadDistribution,
			double? motorWeight,
			double? attractionForce)
		{
			// Either missing input ends the calculation with null rather than an exception, and
			// the calculator is never created.
			if (loadCycleInput == null)
			{
				return null;
			}
			if (parameterValues == null)
			{
				return null;
			}
			
			var mechanicalCalculator =
				MechanicalCalculatorFactory.CreateMechanicalCalculator(parameterValues, mechanicalSystemDefinition, loadDistribution);
			var gears = TransmissionCalculator.CreateGearList(transmission, mechanicalSystemDefinition);
			if (mechanicalCalculator == null)
			{
				return null;
			}
			return mechanicalCalculator.CreateInputLoad(loadCycleInput, gears, motorWeight, attractionForce);
		}
	
	}
}
