/*
 * Decides whether a line module's construction type fits the set of constructions found among its
 * motor modules: the motor-module array is reduced to four presence flags (Chassis1, Chassis2,
 * Booksize, Other), which DecideCompatibility then checks against the line module's type. A null
 * or empty array is reported as incompatible before any flags are built.
 */
using System.ComponentModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Helpers;

namespace Shared.Converter.DomainServices.LineModule.Checks;

public sealed class ConstructionSuitabilityCheck
{
    internal static bool IsCompatibleWithMotorModules(
        TypeOfConstruction[]? motormodules,
        TypeOfConstruction lineModule)
    {
        if(motormodules is null || motormodules.Length < 1)
        {
            return false;
        }

        var availableConstruction = ConstructionHelper.GetAvailableTypeOfConstructions(motormodules);

        var presentChassis1 = availableConstruction.Chassis1;
        var presentChassis2 = availableConstruction.Chassis2;
        var presentBooksize = availableConstruction.Booksize;
        var anyOtherConstructionIsPresent = availableConstruction.Other;

        var result = DecideCompatibility(lineModule, presentChassis1, presentChassis2, presentBooksize,
            anyOtherConstructionIsPresent);

        return result;
    }

    /// <summary>
    /// Any Other construction rules compatibility out. A Booksize-only set needs a Booksize line
    /// module. Otherwise at least one chassis flag must be set and the line module must be Chassis
    /// or Chassis_2. For example, Booksize plus Chassis motor modules accept a Chassis line module
    /// but reject a Booksize one, and all-false flags give false.
    /// </summary>
    private static bool DecideCompatibility(
        TypeOfConstruction lineModuleConstruction,
        bool hasChassis1,
        bool hasChassis2,
        bool hasBooksize,
        bool hasOther)
    {
        // Unknown is rejected before any flag is read, so it throws even when the flags alone
        // would give false. It is never reached for null or empty motor-module arrays.
        if(lineModuleConstruction == TypeOfConstruction.Unknown)
        {
            throw new InvalidEnumArgumentException("lineModuleConstruction value is not valid");
        }

        if(hasOther)
        {
            return false;
        }

        if(hasBooksize && hasChassis1 == false && hasChassis2 == false)
        {
            return lineModuleConstruction == TypeOfConstruction.Booksize;
        }

        return (hasChassis1 || hasChassis2)
               && (lineModuleConstruction == TypeOfConstruction.Chassis
                   || lineModuleConstruction == TypeOfConstruction.Chassis_2);
    }
}
