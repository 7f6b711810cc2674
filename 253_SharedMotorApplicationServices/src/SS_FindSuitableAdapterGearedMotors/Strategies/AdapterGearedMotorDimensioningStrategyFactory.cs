/*
 * Chooses which adapter geared-motor dimensioning strategy to run from two flags, and passes the
 * same gearbox checks, filter applicator, Hydra calculator and speed-utilization dependencies to
 * whichever strategy it builds.
 */
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors.Strategies
{
    public static class AdapterGearedMotorDimensioningStrategyFactory
    {
        public static IAdapterGearedMotorDimensionStrategy CreateStrategy(bool useOptimalRatioOnly,
            bool loadAvailable,
            IGearboxChecks gearboxChecks,
            IFilterApplication filterApplicator,
            IHydraCalculator hydraCalculator,
            SpeedUtilizationDependencies speedUtilDependencies)
        {
            // Without loads the optimal-ratio flag is ignored, so loadAvailable=false with
            // useOptimalRatioOnly=true still yields the all-ratios strategy.
            if (!loadAvailable)
            {
                return new AdapterGearedMotorStrategyAllRatios(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies);
            }
            // Only the case with loads available and the optimal-only flag set reaches the
            // optimal-ratio strategy.
            if (useOptimalRatioOnly)
            {
                return new AdapterGearedMotorStrategyOptimalRatio(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies);
            }
            return new AdapterGearedMotorStrategyAllRatios(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies);
        }
    }
}
