/*
 * Chooses, for one motor, the gearbox in each type, series and size group whose transmission ratio
 * gives the best result. Gearboxes are grouped and sorted by ratio. A start ratio is estimated as
 * rated motor speed divided by maximum load speed, and the search begins at the first
 * filter-matching gearbox whose ratio reaches it. From there it scans toward higher ratios and
 * then continues further up or turns down, checking each motor and gearbox pair through the
 * abstract CheckMotorGearboxCombination that derived strategies supply. A pairwise ranking keeps
 * the best candidate seen so far: minimum constant frequency first, then average load speed
 * against half the gearbox's maximum input speed, then lower maximum utilization among suitable
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Axis.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearedMotorStrategyImplementation
{
    /// <summary>
    /// Holds the ratio search shared by all strategies. Derived classes only decide how a single
    /// motor and gearbox pair is checked. The search relies on each checked pair exposing its sum
    /// status, maximum utilization, minimum constant frequency, average load speed and gearbox
    /// data.
    /// </summary>
    public abstract class GearedMotorOptimalRatioStrategyBase
    {
        /// <summary>
        /// Lower bound used by MinConstFrequencyIsValid. A candidate whose minimum constant
        /// frequency is below this value counts as not valid, while a candidate reporting no
        /// minimum frequency passes.
        /// </summary>
        private const double MinAllowedFrequency = 5.0;

        /// <summary>
        /// Built once in the constructor from the gearbox checks, filter applicator and hydra
        /// calculator. It is not read by the search in this class, but being protected it is
        /// available to derived strategies.
        /// </summary>
        protected CheckedGearboxCache GearboxCache;
        /// <summary>
        /// Passed to every CheckMotorGearboxCombination call. It is also used here to decide
        /// whether a sum status counts as suitable, which both gates utilization values and ends
        /// the first upward scan.
        /// </summary>
        protected IFilterApplication FilterApplicator;
        /// <summary>
        /// May be null. In that case current calculation is treated as not allowed and no current
        /// map is loaded in FindGearboxesForSingleMotorOrDriveSystem.
        /// </summary>
        protected SpeedUtilizationDependencies SpeedUtilDependencies;

        /// <summary>
        /// Check whether <paramref name="motorWithThermalParam"/> and <paramref name="gearbox"/>
        /// are suitable for a given mounting position and supply voltage. If so, the check also checks
        /// whether given the torque/speed utilization ratio is optimal in the combination
        /// </summary>
        /// <param name="motorWithThermalParam">The product data of the motor</param>
        /// <param name="gearbox">The product data of the gearbox to check</param>
        /// <param name="relevantBrake">Brake or null if not relevant</param>
        /// <param name="dimensioningContext">All the user controlled settings that are to be considered for the dimensioning</param>
        /// <param name="hydraCalculator">Used for calculating the effective loads</param>
        /// <param name="filterApplicator">Used for filter fullfillment checks against business rules</param>
        /// <param name="withEmergencyCheck">Indicates to do the emergency checks or only the regular ones</param>
        /// <param name="currentCalculationAllowed">True if allowed, false if not</param>
        /// <param name="currentMap">The current map to use</param>
        public abstract IGearedMotorForRatioOptimization CheckMotorGearboxCombination(MotorProductDataWithThermalParameter motorWithThermalParam,
            GearBoxProductData gearbox,
            IReadOnlyList<GearBoxAdapterProductData> matchingAdapters,
            MechanicalBrakeProductData relevantBrake,
            GearedMotorDimensioningContext dimensioningContext,
            IHydraCalculator hydraCalculator,
            IFilterApplication filterApplicator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            IMotorCurveDataProvider motorCurveDataProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            IDeraterFactoryProvider deraterFactoryProvider,
            bool currentCalculationAllowed,
            List<CurrentPointInCurrentMap> currentMap
        );

        /// <summary>
        /// The cache and the FilterApplicator field receive the same filter applicator instance, so
        /// the cache and the suitability decisions made here work from one set of filter rules.
        /// </summary>
        protected GearedMotorOptimalRatioStrategyBase(IGearboxChecks gearboxChecks,
                                      IFilterApplication filterApplicator,
                                      IHydraCalculator hydraCalculator,
                                      SpeedUtilizationDependencies speedUtilDependencies)
        {
            GearboxCache = new CheckedGearboxCache(gearboxChecks, filterApplicator, hydraCalculator);
            FilterApplicator = filterApplicator;
            SpeedUtilDependencies = speedUtilDependencies;
        }

        /// <summary>
        /// Builds one entry per distinct type, series and size key, and a gearbox without a size
        /// index is grouped under size 0. Each list holds the gearboxes whose type and series match
        /// exactly and whose size matches within the tolerance of Compare.Double, sorted by
        /// ascending ratio. FindInitialGearBoxIndex and the ratio search rely on that order when
        /// they step up or down by index.
        /// </summary>
        public Dictionary<GearboxTypeAndSizeProperties,List<GearBoxProductData>> GroupGearboxesByTypeAndSize(IReadOnlyList<GearBoxProductData> plainGearBoxes)
        {
            var groupedGearboxes = new Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>>();
            // Distinct removes repeated keys using the key type's equality, which is what lets
            // each Add in the loop receive a new key.
            var distinctGearBoxGroups = plainGearBoxes.Select(gb => new GearboxTypeAndSizeProperties(gb.GeneralData.TypeId,
                gb.GeneralData.SeriesId,
                gb.GeneralData.SizeIndex?.Value ?? 0)).Distinct();
            foreach (var gbSize in distinctGearBoxGroups)
            {
                // The filter runs over the full input once per key, so the work grows with the
                // number of keys times the number of gearboxes.
                groupedGearboxes.Add(gbSize,
                    plainGearBoxes
                        .Where(gb => gb.GeneralData.TypeId == gbSize.Type &&
                                     gb.GeneralData.SeriesId == gbSize.SeriesId &&
                                     Compare.Double.IsEqual(gb.GeneralData.SizeIndex?.Value ?? 0, gbSize.Size))
                        .OrderBy(gb => gb.MechanicalData.Ratio).ToList());
            }

            return groupedGearboxes;
        }

        /// <summary>
        /// Estimate the start ratio from the rated motor speed and the maximum load speed
        /// </summary>
        public double? GetStartRatio(double ratedSpeed, AllLoadsAtStage? loadsOnGearboxOutput)
        {
            var motorMaxSpeed = ratedSpeed;
            var loadMaxSpeed = loadsOnGearboxOutput?.GetMaxWorkSpeed();

            // Returns null when there are no loads, no maximum work speed, or a maximum work speed
            // that is zero within tolerance, which avoids a division by zero. Callers then skip
            // the ratio search entirely.
            if (loadMaxSpeed == null || Compare.Double.IsEqual(loadMaxSpeed.Value, 0.0))
            {
                return null;
            }

            // Example: a rated speed of 1450 and a maximum work speed of 29 give a start ratio of
            // 50, the ratio that brings the load to its maximum speed at rated motor speed.
            var startRatio = motorMaxSpeed / loadMaxSpeed.Value;

            return startRatio;
        }
        /// <summary>
        /// Returns the index of the first gearbox that passes the ratio-related product filters for
        /// the maximum load speed and whose ratio is at least startRatio. Gearboxes failing the
        /// filters are skipped even if their ratio is large enough. When none qualifies, the last
        /// index is used, even if that gearbox fails the filters. An empty list gives -1. Example:
        /// ratios 10, 20, 40 with all passing and a start ratio of 25 give index 2, and a start
        /// ratio of 50 also ends at index 2 through the fallback.
        /// </summary>
        public int FindInitialGearBoxIndex(double startRatio,
            IReadOnlyList<GearBoxProductData> matchingGearboxes,
            ProductFilterSettings motorProductFilters,
            double? maxLoadSpeed)
        {
            var gearboxIndex = 0;
            for (; gearboxIndex < matchingGearboxes.Count; gearboxIndex++)
            {
                var gb = matchingGearboxes[gearboxIndex];

                if (GearedMotorChecks.DoesGearedMotorFitToRatioRelatedFilters(motorProductFilters,
                        maxLoadSpeed, gb))
                {
                    if (Compare.Double.IsGreaterOrEqual(gb.MechanicalData.Ratio, startRatio))
                    {
                        break;
                    }
                }
            }

            // If no gearbox reaches the start ratio, use the last element
            if (gearboxIndex == matchingGearboxes.Count)
            {
                gearboxIndex--;
            }

            return gearboxIndex;
        }

        /// <summary>
        /// Produces at most one geared motor or drive system per gearbox group. It runs the ratio
        /// search on each group using a dimensioning context, brake, current flag and current map
        /// that are worked out once per motor. Groups where no candidate survives are left out, so
        /// the result can be empty. It is also empty when no start ratio can be estimated.
        /// </summary>
        public IReadOnlyList<GearedMotorOrDriveSystemData> FindGearboxesForSingleMotorOrDriveSystem(MotorProductDataWithThermalParameter motorProductDataWithThermalParam,
            IMotorOrDriveSystemVoltageData? motorOrDriveSystemVoltageData,
            int assumedOrSelectedFreqConvSeriesInfo,
            Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>> groupedGearboxes,
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications? dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage? loadsOnGearboxOutput,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>>? combinationDataDictionary,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            StandardSupplySystem stdSupplySystem,
            IMotorCurveDataProvider motorCurveDataProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            IDeraterFactoryProvider deraterFactoryProvider)
        {
            var gearedMotorOrDriveSystemData = new List<GearedMotorOrDriveSystemData>();

            // Inverter combination checks for the motor's series. The list stays empty when no
            // combination dictionary is given.
            var checksForInvertersWithMoreThanANumberOfDriveObjects = new List<MotorFreqConvCombinationData>();
            if (combinationDataDictionary != null)
            {
                combinationDataDictionary.TryGetValue(motorProductDataWithThermalParam.MotorProductData.BasicData.SeriesId,
                    out checksForInvertersWithMoreThanANumberOfDriveObjects);
            }

            // The brake is chosen from the motor's merged order number and short options, and the
            // same brake is reused for every gearbox group.
            var relevantBrake = MechanicalBrakesHelper.GetRelevantBrake(
                motorProductDataWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                motorProductDataWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                brakeProducts);

            // The test will be done with load speed at rated speed
            var startRatio =
                GetStartRatio(motorProductDataWithThermalParam.MotorProductData.OperationalData.RatedSpeed.Value,
                    loadsOnGearboxOutput);
            // Without loads, or with a zero maximum work speed, there is nothing to size against,
            // so the empty list is returned before any database lookup.
            if (startRatio == null)
            {
                return gearedMotorOrDriveSystemData;
            }

            // Gearbox-specific and motor-specific dimensioning specifications are passed as null
            // when no specifications are given.
            var dimContext = new GearedMotorDimensioningContext(motorPortfolioSettings,
                dimensioningSpecifications?.GearedSpecificDimSpecs,
                dimensioningSpecifications?.MotorDimSpecs,
                motorProductFilters,
                motorOrDriveSystemVoltageData,
                loadsOnGearboxOutput,
                checksForInvertersWithMoreThanANumberOfDriveObjects,
                stdSupplySystem, assumedOrSelectedFreqConvSeriesInfo);

            // The answer is looked up per motor series, and it is false when there are no
            // speed-utilization dependencies.
            var currentCalculationAllowed = SpeedUtilDependencies?.DbAdapterForMotorSeries.IsCurrentCalculationAllowed(
                    motorProductDataWithThermalParam.MotorProductData.BasicData.SeriesId) ??
                                            false;

            // The current map is fetched only for motors whose current calculation method is
            // Algorithm. Otherwise null is passed on to every combination check.
            List<CurrentPointInCurrentMap>? currentMap = null;
            if (CurrentCalculationMethod.Algorithm == motorProductDataWithThermalParam.MotorProductData.BasicData.CurrentCalculationMethod)
            {
                // The rated frequency is cast to int, which drops any fractional part. The
                // selected converter series id is passed when it is known, and null otherwise.
                currentMap = SpeedUtilDependencies?.DbAdapterForMotors.GetCurrentMap4Motor(
                    motorProductDataWithThermalParam.MotorProductData.DataId.GetBaseTypeOrderNumber(),
                    motorProductDataWithThermalParam.MotorProductData.DataId.GetBaseTypeShortOptions(),
                    motorProductDataWithThermalParam.MotorProductData.OperationalData.Connection,
                    (int) motorProductDataWithThermalParam.MotorProductData.OperationalData.Frequency.Value,
                    motorOrDriveSystemVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
            }

            // Each group is searched independently. The start ratio is the same for all groups
            // because it depends only on the motor and the loads.
            foreach (var gearboxGroup in groupedGearboxes)
            {
                var opt = FindGearboxWithOptimalRatioForMotorOrDriveSystem(motorProductDataWithThermalParam,
                    gearboxGroup.Value, startRatio.Value, relevantBrake, dimContext, hydraCalculator,
                    isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider,
                    motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                    checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider,
                    currentCalculationAllowed, currentMap);
                if (opt != null)
                {
                    gearedMotorOrDriveSystemData.Add(opt);
                }
            }

            return gearedMotorOrDriveSystemData;
        }

        /// <summary>
        /// Use a fast iteration algorithm to find the optimal gearbox (if exists), however sometimes we need to stop earlier:
        /// -> If the number of iterations is limited we evaluate what we have got
        /// -> If switching from the current selected gearbox to next one leads to a situation where the constant speed is below the lower boundary,
        ///    we stop and pick the next one
        /// </summary>
        /// <param name="currentCalculationAllowed">True if allowed, false if not</param>
        /// <param name="currentMap">Current map</param>
        /// <returns>The gearbox with the best utilization or nulll if not matching gearboxes are found</returns>
        public GearedMotorOrDriveSystemData? FindGearboxWithOptimalRatioForMotorOrDriveSystem(MotorProductDataWithThermalParameter motorProductDataWithThermalParam,
            IReadOnlyList<GearBoxProductData> gearboxGroup,
            double startRatio,
            MechanicalBrakeProductData relevantBrake,
            GearedMotorDimensioningContext dimensioningContext,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            IMotorCurveDataProvider motorCurveDataProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            IDeraterFactoryProvider deraterFactoryProvider,
            bool currentCalculationAllowed,
            List<CurrentPointInCurrentMap> currentMap)
        {
            // Keeps only gearboxes whose matching data has an entry mergeable with the motor's
            // order number, and the filtered list keeps the group's ratio order. An empty result
            // returns null before the search, so FindInitialGearBoxIndex never sees an empty list
            // from this path.
            var selectableGearboxes = gearboxGroup.Where(gb => gb.MatchingData.Find(m =>
                OrderNumberOperations.IsMergeable(motorProductDataWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)) != null).ToList();
            if (!selectableGearboxes.Any())
            {
                return null;
            }
            // No adapter dictionary is given here, so every combination check in the search
            // receives an empty adapter list.
            var gearedMotor =
                FindGearboxWithOptimalRatioForMotor(motorProductDataWithThermalParam, selectableGearboxes, null,
                    startRatio, relevantBrake, dimensioningContext, hydraCalculator,
                    isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider, motorDimSpecChecks,
                    gearboxDimSpecChecks, converterDataProvider,
                    checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider,
                    currentCalculationAllowed, currentMap);
            return gearedMotor?.GetGearedMotorOrDriveSystemData();
        }

        /// <summary>
        /// Use a fast iteration algorithm to find the optimal gearbox (if exists), however sometimes we need to stop earlier:
        /// -> If the number of iterations is limited we evaluate what we have got
        /// -> If switching from the current selected gearbox to next one leads to a situation where the constant speed is below the lower boundary,
        ///    we stop and pick the next one
        /// </summary>
        /// <param name="matchingGearboxes">Gearboxes for which to end the ratio. Used normally for both the unique gearbox series and unique gearbox size filters</param>
        /// <param name="adapters4Gearboxes">Key string of glrbox (general data id) , value of list of adapater</param>
        /// <param name="startRatio">The target ratio for which we look (using the estimated powerrating)</param>
        /// <param name="currentCalculationAllowed">True if allowed, false if not</param>
        /// <param name="currentMap">The current map to use</param>
        /// <returns>The gearbox with the best utilization or nulll if not matching gearboxes are found</returns>
        public IGearedMotorForRatioOptimization? FindGearboxWithOptimalRatioForMotor(MotorProductDataWithThermalParameter motorWithThermalParam,
            IReadOnlyList<GearBoxProductData> matchingGearboxes,
            IReadOnlyDictionary<string, IReadOnlyList<GearBoxAdapterProductData>>? adapters4Gearboxes,
            double startRatio,
            MechanicalBrakeProductData relevantBrake,
            GearedMotorDimensioningContext dimContext,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            IMotorCurveDataProvider motorCurveDataProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            IDeraterFactoryProvider deraterFactoryProvider,
            bool currentCalculationAllowed,
            List<CurrentPointInCurrentMap> currentMap)
        {
            // The search starts at the gearbox chosen for the start ratio and checks that pair
            // first. Its utilization, taken only when the pair is suitable, becomes the baseline
            // for choosing the direction after the first upward scan.
            var initialGearBoxIndex =
                FindInitialGearBoxIndex(startRatio, matchingGearboxes, dimContext.Filters, dimContext.LoadsOnGearboxOutput.GetMaxWorkSpeed());
            var currentGearBox = matchingGearboxes[initialGearBoxIndex];
            // Every step starts with an empty adapter list. When a dictionary is given, it is
            // replaced by the gearbox's entry, keyed by general data id.
            IReadOnlyList<GearBoxAdapterProductData> currentAdapters = new List<GearBoxAdapterProductData>();
            if (adapters4Gearboxes != null)
            {
                adapters4Gearboxes.TryGetValue(currentGearBox.GeneralData.Id, out currentAdapters);
            }

            IGearedMotorForRatioOptimization? prevGearedMotor =
                CheckMotorGearboxCombination(motorWithThermalParam, currentGearBox, currentAdapters, relevantBrake, dimContext, hydraCalculator, FilterApplicator, isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                    checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider, currentCalculationAllowed, currentMap);
            var prevMaxUtilization = ExtractMaxUtilizationIfValid(prevGearedMotor);

            // Go to next ratio until something better is found or enough has been iterated
            var gearedMotorGearboxIndex = initialGearBoxIndex + 1;
            IGearedMotorForRatioOptimization? nextGearedMotor = null;
            // The upward scan ends at the first higher-ratio pair that has a valid minimum
            // constant frequency and either exceeds the average speed limit or is suitable. Pairs
            // with too low a frequency never end it. After the loop, gearedMotorGearboxIndex
            // points at the pair that ended the scan, or equals Count when the scan ran out.
            for (; gearedMotorGearboxIndex < matchingGearboxes.Count; gearedMotorGearboxIndex++)
            {
                currentGearBox = matchingGearboxes[gearedMotorGearboxIndex];
                currentAdapters = new List<GearBoxAdapterProductData>();
                if (adapters4Gearboxes != null)
                {
                    adapters4Gearboxes.TryGetValue(currentGearBox.GeneralData.Id, out currentAdapters);
                }

                nextGearedMotor =
                    CheckMotorGearboxCombination(motorWithThermalParam, currentGearBox, currentAdapters, relevantBrake, dimContext, hydraCalculator, FilterApplicator, isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                        checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider, currentCalculationAllowed, currentMap);

                // prevGearedMotor holds the best pair seen so far under DetermineGearedMotorToUse.
                // It becomes null whenever that ranking rejects both pairs.
                prevGearedMotor = DetermineGearedMotorToUse(prevGearedMotor, nextGearedMotor);

                // A pair whose minimum constant frequency is too low neither stops the scan nor is
                // judged further here; the scan moves on to the next higher ratio.
                if (MinConstFrequencyIsValid(nextGearedMotor))
                {
                    // The scan stops at the first pair whose average load speed exceeds half of
                    // its gearbox's maximum input speed.
                    if (!AverageSpeedIsValid(nextGearedMotor))
                    {
                        break;
                    }

                    // A suitable pair ends the scan. A null pair is treated as an error status and
                    // does not.
                    if (FilterApplicator.IsFilterFulfilled_Suitability(nextGearedMotor?.GetSumStatus() ?? ValidationResult.Error))
                    {
                        break;
                    }
                }
            }

            // Utilization of the pair that ended the upward scan. It is null if that pair was not
            // suitable, or if the scan never ran because the initial gearbox was the last one.
            var nextMaxUtilization = ExtractMaxUtilizationIfValid(nextGearedMotor);
            // The search turns to lower ratios when the best pair so far has a valid minimum
            // frequency but too high an average speed. It also turns down when the last upward
            // pair is not both suitable and less utilized than the initial pair. Example: an
            // initial utilization of 0.9 with an upward pair at 0.7 continues upward, while 0.7
            // followed by 0.9 turns downward. The && binds tighter than the ||.
            if (!AverageSpeedIsValid(prevGearedMotor) && MinConstFrequencyIsValid(prevGearedMotor) ||
                !NextUtilizationIsLower(prevMaxUtilization, nextMaxUtilization))
            {
                // So now iterate by lower transmission ratio
                var prevUtilization = prevMaxUtilization;
                var originalUtilization = prevMaxUtilization;
                // Walks from just below the initial gearbox down to index 0, and steps where the
                // ranking gives null are passed over without ending the walk. The walk stops when
                // the best pair's minimum constant frequency is not valid, or when the new pair's
                // utilization is not lower than the reference.
                for (var j = initialGearBoxIndex - 1; j >= 0; j--)
                {
                    currentGearBox = matchingGearboxes[j];
                    currentAdapters = new List<GearBoxAdapterProductData>();
                    if (adapters4Gearboxes != null)
                    {
                        adapters4Gearboxes.TryGetValue(currentGearBox.GeneralData.Id, out currentAdapters);
                    }

                    nextGearedMotor = CheckMotorGearboxCombination(motorWithThermalParam, currentGearBox, currentAdapters, relevantBrake, dimContext, hydraCalculator, FilterApplicator, isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                        checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider, currentCalculationAllowed, currentMap);
                    prevGearedMotor = DetermineGearedMotorToUse(prevGearedMotor, nextGearedMotor);
                    if (prevGearedMotor != null)
                    {
                        if (!MinConstFrequencyIsValid(prevGearedMotor))
                        {
                            break;
                        }

                        nextMaxUtilization = ExtractMaxUtilizationIfValid(nextGearedMotor);
                        if (!NextUtilizationIsLower(prevUtilization, nextMaxUtilization))
                        {
                            break;
                        }

                        // The reference lags two steps. Steps 1 and 2 compare against the initial
                        // utilization U0, step 3 against U1 and step 4 against U2, where Uk is the
                        // utilization of the k-th pair checked on the way down. Skipped steps do
                        // not shift it.
                        prevUtilization = originalUtilization;
                        originalUtilization = nextMaxUtilization;
                    } 
                }
            } else
            {
                // When continuing upward, the reference starts from the utilization of the pair
                // that ended the first scan and lags the same way as in the downward walk.
                var prevUtilization = nextMaxUtilization;
                var originalUtilization = nextMaxUtilization;
                // Starts after the pair that ended the upward scan. When that scan ran to the end,
                // j starts past Count, the body never runs and the best pair so far is returned.
                for (var j = gearedMotorGearboxIndex + 1; j < matchingGearboxes.Count; j++)
                {
                    currentGearBox = matchingGearboxes[j];
                    currentAdapters = new List<GearBoxAdapterProductData>();
                    if (adapters4Gearboxes != null)
                    {
                        adapters4Gearboxes.TryGetValue(currentGearBox.GeneralData.Id, out currentAdapters);
                    }

                    nextGearedMotor = CheckMotorGearboxCombination(motorWithThermalParam, currentGearBox, currentAdapters, relevantBrake, dimContext, hydraCalculator, FilterApplicator, isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                        checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider, currentCalculationAllowed, currentMap);
                    prevGearedMotor = DetermineGearedMotorToUse(prevGearedMotor, nextGearedMotor);
                    if (prevGearedMotor != null)
                    {
                        // The walk stops once the best pair's average speed is over the limit,
                        // mirroring the frequency stop of the downward walk.
                        if (!AverageSpeedIsValid(prevGearedMotor))
                        {
                            break;
                        }

                        nextMaxUtilization = ExtractMaxUtilizationIfValid(nextGearedMotor);
                        if (!NextUtilizationIsLower(prevUtilization, nextMaxUtilization))
                        {
                            break;
                        }

                        prevUtilization = originalUtilization;
                        originalUtilization = nextMaxUtilization;
                    }                  
                }
            }

            // The result is the best pair kept by DetermineGearedMotorToUse across the pairs
            // checked, which need not be the last one checked. It can be null.
            return prevGearedMotor;
        }

        /// <summary>
        /// Gives a utilization only for a pair whose sum status exists and passes the suitability
        /// filter. Unsuitable or missing pairs yield null, which NextUtilizationIsLower treats as
        /// worse than any number.
        /// </summary>
        private double? ExtractMaxUtilizationIfValid(IGearedMotorForRatioOptimization? gearedMotor)
        {
            if (gearedMotor == null)
            {
                return null;
            }

            var loadChecksResult = gearedMotor.GetSumStatus();
            return loadChecksResult != null && FilterApplicator.IsFilterFulfilled_Suitability(loadChecksResult.Value)
                ? gearedMotor.GetMaxUtilization()
                : null;
        }

        /// <summary>
        /// Null stands for unsuitable. A number beats a null, a null never beats anything, and two
        /// nulls are not an improvement. Values equal within the Compare.Double tolerance are not
        /// lower. Example: 0.8 then 0.7 is lower, 0.8 then null is not, and null then 0.95 is.
        /// </summary>
        private bool NextUtilizationIsLower(double? prevNextUtil, double? nextMaxUtil)
        {
            if (prevNextUtil == null && nextMaxUtil == null)
            {
                return false;
            }
            
            if (prevNextUtil == null)
            {
                return true;
            }
            
            if (nextMaxUtil == null)
            {
                return false;
            }
            
            return Compare.Double.IsLower(nextMaxUtil.Value, prevNextUtil.Value);
        }

        /// <summary>
        /// Check if the lowest speed is applicable
        /// </summary>
        private bool MinConstFrequencyIsValid(IGearedMotorForRatioOptimization? gearedMotor)
        {
            if (gearedMotor == null)
            {
                return false;
            }

            // A pair that reports no minimum constant frequency passes. Otherwise it needs at
            // least MinAllowedFrequency, so 5.0 passes and 4.9 fails. A null pair fails.
            var minFrequency = gearedMotor.GetMinConstantFrequency();
            if (minFrequency == null)
            {
                return true;
            }

            return Compare.Double.IsGreaterOrEqual(minFrequency.Value, MinAllowedFrequency);
        }

        /// <summary>
        /// Valid when the average load speed is at most half the gearbox's maximum input speed, or
        /// when no average speed is reported; a null pair is invalid. Example: a maximum input
        /// speed of 3000 allows averages up to 1500.
        /// </summary>
        private bool AverageSpeedIsValid(IGearedMotorForRatioOptimization? gearedMotor)
        {
            if (gearedMotor == null)
            {
                return false;
            }

            var averageSpeed = gearedMotor.GetAverageLoadSpeed();
            if (averageSpeed == null)
            {
                return true;
            }

            return Compare.Double.IsLowerOrEqual(averageSpeed.Value, gearedMotor.GetGearboxData().MaxInputSpeed.Value / 2.0);
        }

        /// <summary>
        /// Ranks two candidates, either of which may be null, and returns the better one or null.
        /// Minimum constant frequency validity decides first, then average speed validity, then
        /// lower utilization among suitable pairs. The two locals named IsSmallerMin hold the
        /// result of MinConstFrequencyIsValid, so true means the frequency is acceptable.
        /// </summary>
        private IGearedMotorForRatioOptimization? DetermineGearedMotorToUse(IGearedMotorForRatioOptimization? prevGearedMotor,
            IGearedMotorForRatioOptimization? nextGearedMotor)
        {
            var prevConstSpeedIsSmallerMin = MinConstFrequencyIsValid(prevGearedMotor);
            var nextConstSpeedIsSmallerMin = MinConstFrequencyIsValid(nextGearedMotor);

            // A null candidate always arrives here as invalid, and a non-null one arrives only
            // with a frequency below the limit. Example: frequencies 3.0 and 4.0 pick next, and
            // 4.0 against 4.0 also picks next because the comparison is strictly greater. When
            // both candidates are null the result is null.
            if (!prevConstSpeedIsSmallerMin && !nextConstSpeedIsSmallerMin)
            {
                // If both have no valid constant speed --> Return the one with the higher minimum constant frequency
                var prevMinConstFrequency = prevGearedMotor?.GetMinConstantFrequency();
                var nextMinConstFrequency = nextGearedMotor?.GetMinConstantFrequency();
                if (prevMinConstFrequency != null && nextMinConstFrequency != null)
                {
                    return Compare.Double.IsGreater(prevMinConstFrequency.Value, nextMinConstFrequency.Value) ? prevGearedMotor : nextGearedMotor;
                }
                if (prevMinConstFrequency != null)
                {
                    return prevGearedMotor;
                }
                return nextMinConstFrequency != null ? nextGearedMotor : null;
            }

            if (!prevConstSpeedIsSmallerMin)
            {
                // Next is better because of the constant speed
                return nextGearedMotor;
            }
            
            if (!nextConstSpeedIsSmallerMin)
            {
                // Previous is better because of the constant speed
                return prevGearedMotor;
            }

            // if here: Both have constant valid speed
            // Average speed has higher priority even than lower load
            // First select if both or no average speed is valid...
            var prevAverageSpeedValid = AverageSpeedIsValid(prevGearedMotor);
            var nextAverageSpeedValid = AverageSpeedIsValid(nextGearedMotor);
            // A candidate that is valid on average speed wins over one that is not, regardless of
            // utilization.
            if (prevAverageSpeedValid && !nextAverageSpeedValid)
            {
                return prevGearedMotor;
            }

            if (!prevAverageSpeedValid && nextAverageSpeedValid)
            {
                return nextGearedMotor;
            }

            // If both or neither candidate is valid on average speed, the lower utilization among
            // suitable pairs wins, and ties keep the previous pair.
            var prevMaxUtilization = ExtractMaxUtilizationIfValid(prevGearedMotor);
            var nextMaxUtilization = ExtractMaxUtilizationIfValid(nextGearedMotor);
            if (NextUtilizationIsLower(prevMaxUtilization, nextMaxUtilization))
            {
                return nextGearedMotor;
            }
            if (prevMaxUtilization != null)
            {
                return prevGearedMotor;
            }

            // Reached only when neither pair has a suitable utilization. Null is returned even if
            // prevGearedMotor was non-null, which clears the best-so-far in the calling search.
            return null;
        }
    }
}
