/*
 * Chooses the page calculator for a mechanical system from the definition's Name and passes each
 * calculator only what its constructor takes. Most get the definition and parameters,
 * rack-and-pinion alone also gets the selector data, hoist drive gets only the definition, and
 * spindle-with-load-points gets nothing.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public static class MechanicalPageCalculatorFactory
    {
        public static IMechanicalPageCalculator GetCalculator(MechanicalSystemDefinition mechanicalSystemDefinition, 
            IReadOnlyList<ParameterValue> mechanicalSystemParameters, IReadOnlyDictionary<string, string> selectorData)
        {
            // The null-conditional makes a null definition switch on null, which matches no case
            // and yields the default page calculator; unknown names also end there.
            switch (mechanicalSystemDefinition?.Name)
            {
                case "BeltConveyor":
                case "ChainConveyor":
                // Feed drive shares the sliding-friction conveyor page calculator with belt and
                // chain conveyors, unlike roller and skid conveyors below.
                case "FeedDrive":
                    return new CommonConveyorCalculatorWithSlidingFrictionExtension(mechanicalSystemDefinition,
                        mechanicalSystemParameters);
                case "RollerConveyor":
                case "SkidConveyor":
                    return new CommonConveyorPageCalculator(mechanicalSystemDefinition, mechanicalSystemParameters);
                case "SpindleWithLoadPoints":
                    return new EmptyPageCalculator();
                case "BallScrew":
                    return new BallScrewPageCalculator(mechanicalSystemDefinition, mechanicalSystemParameters);
                case "RackAndPinion":
                    return new RackAndPinionPageCalculator(mechanicalSystemDefinition, mechanicalSystemParameters, selectorData);
                case "TravellingTrolley":
                    return new TravellingTrolleyPageCalculator(mechanicalSystemDefinition, mechanicalSystemParameters);
                case "HoistDrive":
                    return new HoistDrivePageCalculator(mechanicalSystemDefinition);
                default:
                    return new DefaultPageCalculator();
            }
        }
    }
}
