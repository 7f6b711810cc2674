/*
 * Chooses a parameter validator for a mechanical system by the definition's Name. The five
 * conveyor-like names, FeedDrive included, share one validator, ball screw and rack-and-pinion
 * each get their own, and any other name gets the default validator. A null definition or null
 * parameter list returns a FalseValidator before the name is read.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.MechanicalSystems.Validators;

namespace Shared.Load.DomainServices.MechanicalSystems;

public static class MechanicalSystemValidatorFactory
{
    public static IMechanicalSystemValidator GetValidator(MechanicalSystemDefinition mechanicalSystemDefinition,
                                                          IReadOnlyList<ParameterValue> mechanicalSystemParameters,
                                                          IReadOnlyDictionary<string, string> selectorData)
    {
        if (mechanicalSystemParameters == null || mechanicalSystemDefinition == null)
        {
            return new FalseValidator();
        }

        switch (mechanicalSystemDefinition.Name)
        {
            case "RollerConveyor":
            case "SkidConveyor":
            case "BeltConveyor":
            case "FeedDrive":
            case "ChainConveyor":
                return new CommonConveyorValidator(mechanicalSystemParameters);
            case "BallScrew":
                return new BallScrewValidator(mechanicalSystemParameters);
            case "RackAndPinion":
                // Only this validator also receives the definition itself and the selector data,
                // while the others see just the parameters.
                return new RackAndPinionValidator(mechanicalSystemDefinition, mechanicalSystemParameters, selectorData);
            default:
                return new DefaultValidator(mechanicalSystemParameters);
        }
    }
}
