/*
 * Picks one gearbox adapter for a given set of loads at the gearbox input.
 * GetCheckedAdapterWithResults calculates or reuses each adapter's dimensioning result and splits
 * the adapters into suitable and non-suitable ones. It prefers the first suitable adapter. When
 * there is none, or the suitability filter rejects it, GetBestNonSuitableAdapter sorts the rest by
 * torque and speed. It then picks a fallback based on which of the smallest adapter's torque and
 * speed checks failed. The Find helpers each pick one adapter from that sorted list, falling back
 * to the list's first entry.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearedMotorStrategyImplementation
{
    public static class AdapterGearedStrategyFunctions
    {
        /// <summary>
        /// Returns null when neither the first suitable adapter nor the fallback non-suitable
        /// adapter passes the suitability filter in Normal mode, which includes an empty adapters
        /// list. The caller's checkedAdapters dictionary is written to, so it acts as a cache
        /// shared across calls.
        /// </summary>
        public static GearboxAdapterWithResults? GetCheckedAdapterWithResults(
            IReadOnlyList<GearBoxAdapterProductData> adapters,
            AllLoadsAtStage loadsAtGearboxInput,
            Dictionary<string, GearboxAdapterWithResults> checkedAdapters,
            IFilterApplication filterApplicator)
        {
            var validAdapters = new List<GearboxAdapterWithResults>();
            var nonSuitableAdapters = new List<GearboxAdapterWithResults>();

            foreach (var adapter in adapters)
            {
                GearboxAdapterWithResults result;
                // The cache key is only the adapter id, so a cached result is reused whatever
                // loadsAtGearboxInput holds on this call.
                if (checkedAdapters.ContainsKey(adapter.GeneralData.Id))
                {
                    result = checkedAdapters[adapter.GeneralData.Id];
                }
                else
                {
                    var calculateAdapterOutput = GearboxAdapterResultsCalculator.CalculateAdapterResults(
                        new CalculateAdapterInput(adapter, loadsAtGearboxInput, null));
                    result = new GearboxAdapterWithResults(
                        adapter,
                        calculateAdapterOutput.DimensioningStatus,
                        calculateAdapterOutput.DimensioningResults,
                        calculateAdapterOutput.LoadsOnAdapterInput,
                        null);
                    checkedAdapters[adapter.GeneralData.Id] = result;
                }

                if (result.DimensioningStatus.SumState.IsResultStateSuitable())
                {
                    validAdapters.Add(result);
                }
                else
                {
                    nonSuitableAdapters.Add(result);
                }
            }

            // Both lists keep input order, so the best suitable adapter is simply the first
            // suitable one in adapters.
            var bestValidAdapter = validAdapters.FirstOrDefault();
            // If the first suitable adapter fails the filter, no other suitable adapter is tried
            // and selection moves to the non-suitable ones.
            if (bestValidAdapter is not null &&
                filterApplicator.IsFilterFulfilled_Suitability(bestValidAdapter.DimensioningStatus.SumState,
                    SuitabilityFilterApplicationMode.Normal))
            {
                return bestValidAdapter;
            }

            var bestNonSuitableAdapter = GetBestNonSuitableAdapter(nonSuitableAdapters);
            return bestNonSuitableAdapter is not null &&
                   filterApplicator.IsFilterFulfilled_Suitability(bestNonSuitableAdapter.DimensioningStatus.SumState,
                       SuitabilityFilterApplicationMode.Normal)
                ? bestNonSuitableAdapter
                : null;
        }

        /// <summary>
        /// Chooses among adapters that failed dimensioning. The smallest adapter is kept when its
        /// own torque and speed checks pass. Otherwise the search moves to the high end of the
        /// sorted list for whichever limit failed. Returns null for null or empty input.
        /// </summary>
        internal static GearboxAdapterWithResults? GetBestNonSuitableAdapter(IReadOnlyList<GearboxAdapterWithResults>? adapters)
        {
            if (adapters == null || adapters.Count <= 0)
            {
                return null;
            }

            var sortedAdapters = SortAdaptersByTorqueAndSpeedLimits(adapters);

            // The list is non-empty here, so both the sort and this lookup return non-null.
            var chosenAdapter = FindAdapterWithoutTorqueAndSpeedOption(sortedAdapters!)!;

            var torqueNotFulfilled =
                chosenAdapter.DimensioningStatus.Ok_Adapter_Torque_Continuous == ValidationResult.Error;
            var speedNotFulfilled = chosenAdapter.DimensioningStatus.Ok_Adapter_Speed_Max == ValidationResult.Error;

            if (!torqueNotFulfilled && !speedNotFulfilled)
            {
                return chosenAdapter;
            }

            // Example with A (torque 100, speed 3000), B (200, 4000) and C (200, 3500): the sorted
            // order is A, C, B and the chosen adapter is A. If both checks fail the result is B,
            // if only torque fails it is C, and if only speed fails it is B.
            if (torqueNotFulfilled && speedNotFulfilled)
            {
                return FindAdapterWithTorqueAndSpeedOption(sortedAdapters);
            }

            if (torqueNotFulfilled)
            {
                return FindAdapterWithTorqueOption(sortedAdapters);
            }

            // Reaching here means only the speed check failed.
            return speedNotFulfilled
                ? FindAdapterWithSpeedOption(sortedAdapters)
                : chosenAdapter;
        }

        /// <summary>
        /// The second OrderBy becomes the primary key. LINQ ordering is stable, so adapters end up
        /// ordered by TorqueM1GbDependent, with ties kept in ascending MaxInputSpeed order.
        /// </summary>
        internal static IReadOnlyList<GearboxAdapterWithResults>? SortAdaptersByTorqueAndSpeedLimits(IReadOnlyList<GearboxAdapterWithResults>? adapters)
        {
            return adapters == null || adapters.Count <= 0
                ? null
                : adapters.OrderBy(x => x.ProductData.MechanicalData.MaxInputSpeed)
                    .OrderBy(x => x.ProductData.MechanicalData.TorqueM1GbDependent)
                    .ToList();
        }

        /// <summary>
        /// Looks for one adapter holding both the minimum torque and the minimum speed. If no
        /// single adapter holds both, it falls back to the first entry, which in a sorted list is a
        /// lowest-torque adapter.
        /// </summary>
        internal static GearboxAdapterWithResults? FindAdapterWithoutTorqueAndSpeedOption(IReadOnlyList<GearboxAdapterWithResults>? adapters)
        {
            if (adapters == null || adapters.Count <= 0)
            {
                return null;
            }

            var (minTorque, minSpeed) = (
                adapters.Min(x => x.ProductData.MechanicalData.TorqueM1GbDependent),
                adapters.Min(x => x.ProductData.MechanicalData.MaxInputSpeed)
                );

            return adapters.FirstOrDefault(x =>
                       Compare.Double.IsEqual(x.ProductData.MechanicalData.TorqueM1GbDependent, minTorque) &&
                       Compare.Double.IsEqual(x.ProductData.MechanicalData.MaxInputSpeed, minSpeed))
                   ?? adapters[0];
        }

        /// <summary>
        /// Looks for one adapter holding both the highest torque and the highest speed. Otherwise
        /// it returns the first entry, which in a sorted list is a lowest-torque adapter.
        /// </summary>
        internal static GearboxAdapterWithResults? FindAdapterWithTorqueAndSpeedOption(IReadOnlyList<GearboxAdapterWithResults>? adapters)
        {
            if (adapters == null || adapters.Count <= 0)
            {
                return null;
            }

            var (maxTorque, maxSpeed) = (
                adapters.Max(x => x.ProductData.MechanicalData.TorqueM1GbDependent),
                adapters.Max(x => x.ProductData.MechanicalData.MaxInputSpeed)
                );

            return adapters.FirstOrDefault(adapter =>
                       Compare.Double.IsEqual(adapter.ProductData.MechanicalData.TorqueM1GbDependent, maxTorque) &&
                       Compare.Double.IsEqual(adapter.ProductData.MechanicalData.MaxInputSpeed, maxSpeed))
                   ?? adapters[0];
        }

        /// <summary>
        /// Returns the first adapter with the highest torque. On a sorted list that is the one with
        /// the lowest speed among them, as with C in the example above.
        /// </summary>
        internal static GearboxAdapterWithResults? FindAdapterWithTorqueOption(IReadOnlyList<GearboxAdapterWithResults>? adapters)
        {
            if (adapters == null || adapters.Count <= 0)
            {
                return null;
            }

            var maxTorque = adapters.Max(x => x.ProductData.MechanicalData.TorqueM1GbDependent);

            return adapters.FirstOrDefault(adapter =>
                       Compare.Double.IsEqual(adapter.ProductData.MechanicalData.TorqueM1GbDependent, maxTorque))
                   ?? adapters[0];
        }

        /// <summary>
        /// Returns the first adapter with the highest MaxInputSpeed, whatever its torque.
        /// </summary>
        internal static GearboxAdapterWithResults? FindAdapterWithSpeedOption(IReadOnlyList<GearboxAdapterWithResults>? adapters)
        {
            if (adapters == null || adapters.Count <= 0)
            {
                return null;
            }

            var maxSpeed = adapters.Max(x => x.ProductData.MechanicalData.MaxInputSpeed);

            return adapters.FirstOrDefault(adapter =>
                       Compare.Double.IsEqual(adapter.ProductData.MechanicalData.MaxInputSpeed, maxSpeed))
                   ?? adapters[0];
        }
    }
}
