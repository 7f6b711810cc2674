/*
 * Chooses how drive systems are dimensioned: with no load, all ratios are always tried; with a
 * load, the optimal-ratio-only flag selects between the optimal-ratio and all-ratios strategies.
 */
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems.Strategies;

internal static class DriveSystemDimensioningStrategyFactory
{
    public static IDriveSystemDimensionStrategy CreateStrategy(bool useOptimalRatioOnly, bool loadAvailable, IGearboxChecks gearboxChecks,
        IFilterApplication filterApplicator, IHydraCalculator hydraCalculator)
    {
        // Checked first, so the optimal-ratio flag has no effect when no load is available.
        if (!loadAvailable)
        {
            return new DriveSystemStrategyAllRatios(gearboxChecks, filterApplicator, hydraCalculator);
        }

        if (useOptimalRatioOnly)
        {
            return new DriveSystemStrategyOptimalRatio(gearboxChecks, filterApplicator, hydraCalculator);
        }

        return new DriveSystemStrategyAllRatios(gearboxChecks, filterApplicator, hydraCalculator);
    }
}
