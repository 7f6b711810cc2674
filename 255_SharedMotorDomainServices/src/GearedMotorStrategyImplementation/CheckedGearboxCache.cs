/*
 * Caches gearbox check outcomes so that the same gearbox is not checked twice for the same
 * ventilation and thermal-model setting. TryGetCheckedValidGearbox turns the cooling method into a
 * ventilation value through the hydra calculator. It builds a key from the gearbox id, the
 * ventilation and the thermal flag. It looks the key up first in the list of rejected keys, then
 * in the dictionary of accepted results. On a miss, UpdateCache runs the gearbox check, applies
 * the suitability filter and stores the key on one side or the other.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.GearedMotorStrategyImplementation
{
    public class CheckedGearboxCache
    {
        /// <summary>
        /// Keys of gearboxes that failed the check or the suitability filter. The list is searched
        /// linearly through Equals.
        /// </summary>
        internal readonly List<GearboxIdAndRelevantAttributes> _checkedInvalidGearboxes;
        /// <summary>
        /// Accepted gearboxes with their check results, keyed by the value-equal key class below.
        /// </summary>
        internal readonly Dictionary<GearboxIdAndRelevantAttributes, GearBoxWithResults> _checkedValidGearboxes;

        private readonly IGearboxChecks _gearboxChecks;
        private readonly IFilterApplication _filterApplicator;
        private readonly IHydraCalculator _hydraCalculator;

        public CheckedGearboxCache(IGearboxChecks gearboxChecks, IFilterApplication filterApplicator,
            IHydraCalculator hydraCalculator)
        {
            Precondition.IsNotNull(gearboxChecks, nameof(gearboxChecks));
            Precondition.IsNotNull(filterApplicator, nameof(filterApplicator));
            Precondition.IsNotNull(hydraCalculator, nameof(hydraCalculator));

            _gearboxChecks = gearboxChecks;
            _filterApplicator = filterApplicator;
            _hydraCalculator = hydraCalculator;

            _checkedInvalidGearboxes = new List<GearboxIdAndRelevantAttributes>();
            _checkedValidGearboxes = new Dictionary<GearboxIdAndRelevantAttributes, GearBoxWithResults>();
        }

        /// <summary>
        /// Returns true with a result only for an accepted gearbox. Loads are not part of the key,
        /// so a cached verdict is reused whatever loadsOnGearboxOutput holds on a later call. Two
        /// cooling methods that map to the same ventilation share one cache entry.
        /// </summary>
        public bool TryGetCheckedValidGearbox(IGearboxDimSpecChecks gearboxDimSpecChecks, GearBoxProductData gearBox,
            CoolingMethod cooling, AllLoadsAtStage loadsOnGearboxOutput, bool useThermalModel, out GearBoxWithResults? gearBoxWithResults)
        {
            ArgumentNullException.ThrowIfNull(gearBox);
            ArgumentNullException.ThrowIfNull(gearboxDimSpecChecks);

            var ventilation = _hydraCalculator.GetMotorVentilationFromCoolingMethod(cooling);

            gearBoxWithResults = null;
            var item2Find = new GearboxIdAndRelevantAttributes(gearBox.GeneralData.Id, ventilation, useThermalModel);

            // Find yields null when no key matches, because the key is a class. A rejected key
            // therefore ends the lookup with a null result.
            if (_checkedInvalidGearboxes.Find(x => x.Equals(item2Find)) != null)
            {
                return false;
            }

            if (_checkedValidGearboxes.TryGetValue(item2Find, out gearBoxWithResults))
            {
                return true;
            }

            return UpdateCache(gearboxDimSpecChecks, gearBox, cooling, loadsOnGearboxOutput, ventilation, useThermalModel, out gearBoxWithResults);
        }

        /// <summary>
        /// Runs the full gearbox check once and records the verdict. When the check returns a
        /// result that then fails the filter, false is returned but gearBoxWithResults still holds
        /// that result, unlike a rejected cache hit, which yields null.
        /// </summary>
        private bool UpdateCache(IGearboxDimSpecChecks gearboxDimSpecChecks, GearBoxProductData gearBox,
            CoolingMethod cooling, AllLoadsAtStage loadsOnGearboxOutput, HydraMotorVentilation ventilation, bool useThermalModel, out GearBoxWithResults? gearBoxWithResults)
        {
            gearBoxWithResults = _gearboxChecks.CheckGearbox(gearBox, loadsOnGearboxOutput, null,
                cooling, null, null, _filterApplicator, null, gearboxDimSpecChecks, null, useThermalModel);

            var item2Save = new GearboxIdAndRelevantAttributes(gearBox.GeneralData.Id, ventilation, useThermalModel);
            if (gearBoxWithResults == null || !_filterApplicator.IsFilterFulfilled_Suitability(
                    gearBoxWithResults.CheckState,
                    SuitabilityFilterApplicationMode.Normal))
            {
                _checkedInvalidGearboxes.Add(item2Save);
                return false;
            }

            // Indexer assignment overwrites an existing entry instead of throwing as Add would.
            _checkedValidGearboxes[item2Save] = gearBoxWithResults;
            return true;
        }

        /// <summary>
        /// Value key for both collections. Two instances are equal when id, ventilation and thermal
        /// flag all match. GetHashCode combines the same three fields, so dictionary lookups agree
        /// with Equals.
        /// </summary>
        internal class GearboxIdAndRelevantAttributes
        {
            private string Id { get; }

            private HydraMotorVentilation Ventilation { get; }
            private bool UseThermalModel { get; }

            public GearboxIdAndRelevantAttributes(string id, HydraMotorVentilation ventilation, bool useThermalModel)
            {
                Id = id;
                Ventilation = ventilation;
                UseThermalModel = useThermalModel;
            }

            public override bool Equals(object? obj)
            {
                if (obj is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                // The exact type check means an instance of a derived type never equals this one.
                if (obj.GetType() != GetType())
                {
                    return false;
                }

                if (obj is not GearboxIdAndRelevantAttributes gearbox)
                {
                    return false;
                }

                if (Id != gearbox.Id)
                {
                    return false;
                }

                if (Ventilation != gearbox.Ventilation)
                {
                    return false;
                }

                if (UseThermalModel != gearbox.UseThermalModel)
                {
                    return false;
                }

                return true;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(Id, Ventilation, UseThermalModel);
            }
        }
    }
}
