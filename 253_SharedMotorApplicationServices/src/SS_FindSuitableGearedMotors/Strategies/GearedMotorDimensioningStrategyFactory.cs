using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors.Strategies;

/// <summary>
/// Factory for creating the appropriate geared motor dimensioning strategy based on calculation constraints.
/// </summary>
internal static class GearedMotorDimensioningStrategyFactory
{
	/// <summary>
	/// Picks the search method from two flags. Without a load, every gear ratio is tried whatever
	/// useOptimalRatioOnly says. With a load, the flag decides. Both strategies get the same four
	/// dependencies.
	/// </summary>
	public static IGearedMotorDimensionStrategy CreateStrategy(
		bool useOptimalRatioOnly,
		bool loadAvailable,
		IGearboxChecks gearboxChecks,
		IFilterApplication filterApplicator,
		IHydraCalculator hydraCalculator,
		SpeedUtilizationDependencies speedUtilDependencies)
	{
		// If no load scenario, use all ratios strategy
		if (!loadAvailable)
		{
			// With no load, useOptimalRatioOnly is ignored, so the optimal-ratio strategy is never
			// used.
			return new GearedMotorStrategyAllRatios(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies);
		}

		// If load is available, choose based on user preference
		IGearedMotorDimensionStrategy strategy = useOptimalRatioOnly switch
		{
			true => new GearedMotorStrategyOptimalRatio(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies),
			false => new GearedMotorStrategyAllRatios(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies)
		};

		// A load is known, so only the user's flag separates optimal-ratio from all-ratios.
		return strategy;
	}
}
