/*
 * Picks the mechanical calculator for a system by matching the definition's Name against a fixed
 * set of strings, then builds that calculator from the given parameter values and load
 * distribution. A null definition gets the feed-drive calculator. Any unrecognised name gets the
 * load-cycle calculator, so every input yields a calculator.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.MechanicalSystems.Calculators;
using Shared.Load.DomainServices.MechanicalSystems.Calculators.LinearOutput;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public static class MechanicalCalculatorFactory
    {
        /// <summary>
        /// This overload passes a null load distribution, so callers without one get the same
        /// name-based choice.
        /// </summary>
        public static IMechanicalCalculator CreateMechanicalCalculator(IList<ParameterValue> parameterValues, MechanicalSystemDefinition mechanicalSystemDefinition)
        {
            return CreateMechanicalCalculator(parameterValues, mechanicalSystemDefinition, null);
        }

        public static IMechanicalCalculator CreateMechanicalCalculator(IList<ParameterValue> parameterValues, MechanicalSystemDefinition mechanicalSystemDefinition, LoadDistribution loadDistribution)
        {
            // This check runs before the switch because the switch reads Name. With no definition,
            // the feed-drive calculator is used instead of the load-cycle default below.
            if (mechanicalSystemDefinition == null)
                return new FeedDriveCalculator(parameterValues, loadDistribution);

            // Matching is exact and case-sensitive, so a name such as "feeddrive", or one with
            // trailing spaces, falls through to the default branch.
            switch (mechanicalSystemDefinition.Name)
            {
                case "FeedDrive":
                    return new FeedDriveCalculator(parameterValues, loadDistribution);
                case "HoistDrive":
                    return new HoistDriveCalculator(parameterValues, loadDistribution);
                case "BallScrew":
                    return new BallScrewCalculator(parameterValues, loadDistribution);
                // Both load-cycle names share one calculator, the same type that the default
                // branch returns.
                case "Load cycle":
                case "Load cycle import":
                    return new LoadCycleCalculator(parameterValues, loadDistribution);
                case "RackAndPinion":
                    return new RackAndPinionCalculator(parameterValues, loadDistribution);
                case "RollerConveyor":
                case "SkidConveyor":
                    return new RollerConveyorCalculator(parameterValues, loadDistribution);
                case "SpindleWithLoadPoints":
                    // This calculator is built with no arguments, so the parameter values and load
                    // distribution never reach it.
                    return new SpindleWithLoadPointsCalculator();
                case "BeltConveyor":
                    return new BeltConveyorCalculator(parameterValues, loadDistribution);
                case "ChainConveyor":
                    return new ChainConveyorCalculator(parameterValues, loadDistribution);
                case "TravellingTrolley":
                    return new TravellingTrolleyCalculator(parameterValues, loadDistribution);
                case "RotaryTable":
                    return new RotaryTableCalculator(parameterValues, loadDistribution);
                case "LinearFeeder":
                    return new LinearFeederCalculator(parameterValues, loadDistribution);
                default:
                    return new LoadCycleCalculator(parameterValues, loadDistribution);
            }
        }
    }
}
