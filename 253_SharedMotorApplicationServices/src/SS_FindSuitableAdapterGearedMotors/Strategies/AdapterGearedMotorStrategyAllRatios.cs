/*
 * Builds candidate motor + adapter + gearbox combinations by trying every motor against every
 * gearbox and keeping those that pass the gearbox, adapter, geared-motor and suitability checks.
 * DetermineGearedMotors walks the motors in order and reports progress. It hands each motor to
 * CalculateGearBoxAdapterMotorCombinationsForSingleMotor, which resolves voltage data, brake and
 * current-map inputs once and then loops over the gearboxes. For each gearbox,
 * TryCombineMotorAndGearbox filters adapters and gearbox checks, and
 * AddAdapterGearedMotorToListIfValid does the full geared-motor calculation. Checked gearboxes and
 * checked adapter results are held in instance caches, so results found for one motor stay
 * available to later motors handled by the same strategy object.
 */
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Axis.DomainModel;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors.Strategies
{
    /// <summary>
    /// Tries every gearbox from the supplied list, not only one preselected ratio, for each motor.
    /// </summary>
    public class AdapterGearedMotorStrategyAllRatios : IAdapterGearedMotorDimensionStrategy
    {
        /// <summary>
        /// Outer key is the gearbox Id, and each inner dictionary is handed to
        /// GetCheckedAdapterWithResults. The inner dictionaries are created on demand and never
        /// cleared, so they live as long as this strategy instance.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, GearboxAdapterWithResults>> _checkedAdapters4Gearbox;
        /// <summary>
        /// Built from the constructor's gearbox checks, filter applicator and Hydra calculator, and
        /// consulted in TryCombineMotorAndGearbox for every motor/gearbox pair.
        /// </summary>
        private readonly CheckedGearboxCache _gearboxCache;
        private readonly IFilterApplication _filterApplicator;
        /// <summary>
        /// May be null, as the null-conditional uses below show. In that case current calculation
        /// is treated as not allowed and no current map is loaded.
        /// </summary>
        private readonly SpeedUtilizationDependencies _speedUtilDependencies;

        public AdapterGearedMotorStrategyAllRatios(
            IGearboxChecks gearboxChecks,
            IFilterApplication filterApplicator,
            IHydraCalculator hydraCalculator,
            SpeedUtilizationDependencies speedUtilDependencies)
        {
            _checkedAdapters4Gearbox = new Dictionary<string, Dictionary<string, GearboxAdapterWithResults>>();
            _gearboxCache = new CheckedGearboxCache(gearboxChecks, filterApplicator, hydraCalculator);
            _filterApplicator = filterApplicator;
            _speedUtilDependencies = speedUtilDependencies;
        }

        /// <summary>
        /// Returns the combinations in motor order and stops after the first motor that brings the
        /// total to requiredListSize or more. A motor's whole batch is added at once, so the list
        /// can exceed the limit. For example, with requiredListSize 5, a first motor yielding 3 and
        /// a second yielding 4 gives a result of 7. With no motors the loop never runs and an empty
        /// list is returned.
        /// </summary>
        public IReadOnlyList<AdapterGearedMotorData> DetermineGearedMotors(
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            MotorVoltageData4SearchServices motorVoltageHelper,
            IReadOnlyList<GearBoxProductData> gearBoxes,
            Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            StandardSupplySystem stdSupplySystem,
            ProgressReporter progressReporter,
            CancellationToken cancelToken,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            int requiredListSize)
        {
            var adapterGearedMotorList = new List<AdapterGearedMotorData>();
            // Spreads 80 progress units evenly over the motors. For example, 4 motors advance
            // progress by 20 each.
            var progressPerMotorProduct = 80d / motorProductsWithThermalParam.Count;

            foreach (var motorProduct in motorProductsWithThermalParam)
            {
                var gearBoxAdapterMotorCombinations = CalculateGearBoxAdapterMotorCombinationsForSingleMotor(
                    motorPortfolioSettings,
                    dimensioningSpecifications,
                    motorProductFilters,
                    loadsOnGearboxOutput,
                    gearBoxes,
                    gearboxes2Adapters,
                    motorProduct,
                    brakeProducts,
                    motorVoltageHelper,
                    combinationDataDictionary,
                    hydraCalculator,
                    isMechanicalSystemAvailable,
                    withEmergencyCheck,
                    motorCurveDataProvider,
                    deraterFactoryProvider,
                    motorDimSpecChecks,
                    gearboxDimSpecChecks,
                    converterDataProvider,
                    checkMotorConverterCombination,
                    axisDataForMotors,
                    stdSupplySystem,
                    cancelToken);
                // Cancellation is checked after every motor as well as inside the gearbox loop, so
                // a motor whose gearboxes all fail the combination checks still honours a cancel
                // request here.
                cancelToken.ThrowIfCancellationRequested();

                // Covers both a null result, when no voltage data was found for the motor, and an
                // empty list; either way nothing is added.
                if (gearBoxAdapterMotorCombinations is { Count: > 0 })
                {
                    adapterGearedMotorList.AddRange(gearBoxAdapterMotorCombinations);
                }

                // Progress advances even for motors that produced no combination, so the full 80
                // units are reached when all motors are processed without hitting the size limit.
                progressReporter.StepForwardBy(progressPerMotorProduct);
                if (adapterGearedMotorList.Count >= requiredListSize)
                {
                    break;
                }

            }

            return adapterGearedMotorList;
        }


        /// <summary>
        /// Returns null when no motor voltage data can be determined, otherwise a list that may be
        /// empty. The voltage data, brake, current flag and current map are resolved once here and
        /// shared by every gearbox tried for this motor.
        /// </summary>
        public List<AdapterGearedMotorData>? CalculateGearBoxAdapterMotorCombinationsForSingleMotor(
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings? motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<GearBoxProductData> gearboxes,
            Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters,
            MotorProductDataWithThermalParameter motorWithThermalParam,
            IReadOnlyList<MechanicalBrakeProductData> brakeProductDatas,
            MotorVoltageData4SearchServices motorVoltageHelper,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            StandardSupplySystem stdSupplySystem,
            CancellationToken cancelToken)
        {
            var adapterGearedMotorList = new List<AdapterGearedMotorData>();

            // If the motor series has no entry, combinations stays null and is passed on as null,
            // both to the voltage helper and later to the dimensioning context.
            combinationDataDictionary.TryGetValue(motorWithThermalParam.MotorProductData.BasicData.SeriesId,
                out var combinations);

            var motorVoltageData = motorVoltageHelper.GetMotorVoltageDataForMotorDimensioning(
                motorWithThermalParam.MotorProductData.BasicData.SeriesId,
                motorWithThermalParam.MotorProductData.OperationalData.FreqConvSeriesId,
                combinations,
                converterDataProvider.GetRelevantConverterSeriesInfos());

            // The motor is dropped entirely before any gearbox is tried.
            if (motorVoltageData == null)
            {
                return null;
            }

            var relevantBrake = MechanicalBrakesHelper.GetRelevantBrake(
                motorWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                motorWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                brakeProductDatas);

            // Evaluates to false when the speed-utilization dependencies are null.
            bool currentCalculationAllowed =
                _speedUtilDependencies?.DbAdapterForMotorSeries.IsCurrentCalculationAllowed(
                    motorWithThermalParam.MotorProductData.BasicData.SeriesId)??false;
            List<CurrentPointInCurrentMap>? currentMap = null;
            // The current map is loaded only for motors whose current calculation method is
            // CurrentMap; for all other motors it stays null. The frequency is truncated to an
            // int, so 50.7 becomes 50.
            if (CurrentCalculationMethod.CurrentMap == motorWithThermalParam.MotorProductData.BasicData
                    .CurrentCalculationMethod)
            {
                currentMap = _speedUtilDependencies?.DbAdapterForMotors.GetCurrentMap4Motor(
                    motorWithThermalParam.MotorProductData.DataId.GetBaseTypeOrderNumber(),
                    motorWithThermalParam.MotorProductData.DataId.GetBaseTypeShortOptions(),
                    motorWithThermalParam.MotorProductData.OperationalData.Connection,
                    (int)motorWithThermalParam.MotorProductData.OperationalData.Frequency.Value,
                    motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
            }

            // Gearboxes are tried independently, and a failed combination simply moves on to the
            // next one.
            foreach (var gearBox in gearboxes)
            {
                if (TryCombineMotorAndGearbox(motorWithThermalParam, gearBox, gearboxes2Adapters,
                        loadsOnGearboxOutput, motorProductFilters,
                        hydraCalculator, gearboxDimSpecChecks,
                        out var gearBoxWithResults, out var matchingAdapters))
                {
                    AddAdapterGearedMotorToListIfValid(motorWithThermalParam, gearBoxWithResults!, matchingAdapters!,
                        relevantBrake, motorPortfolioSettings, dimensioningSpecifications,
                        loadsOnGearboxOutput, isMechanicalSystemAvailable, withEmergencyCheck,
                        motorVoltageData, combinations,
                        motorDimSpecChecks, adapterGearedMotorList,
                        converterDataProvider, checkMotorConverterCombination, axisDataForMotors,
                        stdSupplySystem, motorCurveDataProvider,
                        deraterFactoryProvider, currentCalculationAllowed, currentMap);
                    // Checked only after a combination passed TryCombineMotorAndGearbox.
                    cancelToken.ThrowIfCancellationRequested();
                }
            }

            return adapterGearedMotorList;
        }


        /// <summary>
        /// Applies its filters in a fixed order and returns false at the first failure. The order
        /// is: adapters registered for the gearbox, adapters whose default match accepts this
        /// motor, the cached gearbox checks, then the preliminary geared-motor checks. On a false
        /// result gearBoxWithResults may be null. matchingAdapters4GearboxAndMotor is an empty list
        /// or the filtered adapters, never null.
        /// </summary>
        private bool TryCombineMotorAndGearbox(
            MotorProductDataWithThermalParameter motorWithThermalParam,
            GearBoxProductData gearBox,
            Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters,
            AllLoadsAtStage loadsOnGearboxOutput,
            ProductFilterSettings? motorProductFilters,
            IHydraCalculator hydraCalculator,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            out GearBoxWithResults? gearBoxWithResults,
            out List<GearBoxAdapterProductData>? matchingAdapters4GearboxAndMotor
        )
        {
            gearBoxWithResults = null;
            // Initialised to an empty list so the out parameter is non-null even when the gearbox
            // has no adapter entry.
            matchingAdapters4GearboxAndMotor = new();
            //Determine adapters for this gearbox
            if (!gearboxes2Adapters.TryGetValue(gearBox.GeneralData.Id, out var gearboxesAtGearboxProduct))
            {
                return false;
            }

            // An adapter is kept when at least one of its matching entries is marked default and
            // its motor article number is mergeable with this motor's order number. Non-default
            // entries never qualify an adapter.
            matchingAdapters4GearboxAndMotor = gearboxesAtGearboxProduct.FindAll(ad =>
                ad.MatchingData.Find(matchingData => matchingData.IsDefault &&
                                                     OrderNumberOperations.IsMergeable(
                                                         motorWithThermalParam.MotorProductData
                                                             .OrderNumberAndShortOptionsMerged.OrderNumber,
                                                         matchingData.MatchArtnumMotor)) != null);

            if (!matchingAdapters4GearboxAndMotor.Any())
            {
                return false;
            }

            //Gearbox has passed the checks
            if (!_gearboxCache.TryGetCheckedValidGearbox(gearboxDimSpecChecks, gearBox,
                    motorWithThermalParam.MotorProductData.BasicData.CoolingMethod,
                    loadsOnGearboxOutput, ThermalModelSwitch.UseThermalModel(motorWithThermalParam, gearBox),
                    out gearBoxWithResults))
            {
                return false;
            }

            //The combination of gearbox + motor has passed the checks
            if (!GearedMotorChecks.DoesGearedMotorSurvivePreliminaryChecks(
                    motorProductFilters, loadsOnGearboxOutput,
                    motorWithThermalParam.MotorProductData, gearBoxWithResults, hydraCalculator))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds at most one entry to adapterGearedMotorList per call. It returns silently when no
        /// curve data is found, when no adapter passes its checks, or when the calculated result
        /// fails the suitability filter.
        /// </summary>
        private void AddAdapterGearedMotorToListIfValid(
            MotorProductDataWithThermalParameter motorWithThermalParam,
            GearBoxWithResults gearBoxWithResults,
            List<GearBoxAdapterProductData> matchingAdapters4GearboxAndMotor,
            MechanicalBrakeProductData relevantBrake,
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            AllLoadsAtStage loadsOnGearboxOutput,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            MotorVoltageData motorVoltageData,
            List<MotorFreqConvCombinationData>? combinations,
            IMotorDimSpecChecks motorDimSpecChecks,
            List<AdapterGearedMotorData> adapterGearedMotorList,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            StandardSupplySystem stdSupplySystem,
            IMotorCurveDataProvider curveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            bool currentCalculationAllowed,
            List<CurrentPointInCurrentMap>? currentMap)
        {
            // The per-gearbox adapter dictionary is created and stored before any early return, so
            // it persists for later motors on the same gearbox even if this call adds nothing.
            if (!_checkedAdapters4Gearbox.TryGetValue(gearBoxWithResults.ProductData.GeneralData.Id,
                    out var adapterResults))
            {
                adapterResults = new Dictionary<string, GearboxAdapterWithResults>();
                _checkedAdapters4Gearbox.Add(gearBoxWithResults.ProductData.GeneralData.Id, adapterResults);
            }

            //Get Curve data
            var curveDataMotor = MotorCurveDataHelper.GetMotorCurveData(
                curveDataProvider,
                motorWithThermalParam,
                gearBoxWithResults.ProductData,
                stdSupplySystem, (double)motorPortfolioSettings.AmbientConditions.CommonConditions.AmbientTemperature,
                motorVoltageData.MotorTerminalVoltage);

            if (curveDataMotor == null)
            {
                return;
            }

            // The derater also depends on the gearbox and the full ambient conditions.
            var derater = DeraterFactoryHelper.GetDerater2Use(deraterFactoryProvider, motorWithThermalParam,
                gearBoxWithResults.ProductData, motorPortfolioSettings.AmbientConditions);

            // A new calculator is built per pair. It uses the empty speed-utilization calculator
            // and the empty time-curve builder; the strategy's speed-utilization dependencies are
            // used only for the current flag and the current map passed in.
            var motorCalculator = new MotorResultsCalculator(new MotorEnvironmentalAdjustments(
                    new CurveBuilderFactory(),
                    derater,
                    axisDataForMotors),
                currentCalculationAllowed,
                new EmptySpeedUtilizationCalculator(), currentMap,
                null,
                new TimeCurveBuilderEmpty(), new MotorEncoderSafetyChecks(), null);

            // Adapters are checked against the loads on the gearbox input taken from the gearbox
            // results, not against the output loads. The gearbox's entry in
            // _checkedAdapters4Gearbox is passed in with them.
            var resultWithAdapter = AdapterGearedStrategyFunctions.GetCheckedAdapterWithResults(
                matchingAdapters4GearboxAndMotor,
                gearBoxWithResults.LoadsOnGearboxInput,
                adapterResults,
                _filterApplicator);
            if (resultWithAdapter == null)
            {
                return; //No suitable gearbox-adapter combination found
            }

            // The fourth argument is passed as null, and combinations may also be null when the
            // motor series had no converter combinations.
            var calcContext = new GearedMotorDimensioningContext(
                motorPortfolioSettings,
                dimensioningSpecifications.GearedSpecificDimSpecs,
                dimensioningSpecifications.MotorDimSpecs,
                null,
                motorVoltageData,
                loadsOnGearboxOutput,
                combinations
            );

            // Rated torque falls back to 0 when the motor has no operational data. Only the motor
            // curve is supplied in the curve tuple, and fail-fast is off.
            var gearedMotorData = GearedMotorChecks.CalculateSingleAdapterGearedMotorData(calcContext,
                new GearedMotorChecks.GearedMotorDataAndCurves(
                    gearBoxWithResults,
                    resultWithAdapter,
                    motorWithThermalParam.MotorProductData,
                    motorWithThermalParam.MotorProductData.OperationalData?.RatedTorque.Value ?? 0,
                    null,
                    relevantBrake,
                    (curveDataMotor, null, null)
                ),
                new GearedMotorChecks.AuxiliaryInterfaces(
                    new PortfolioSettingsChecks(),
                    motorDimSpecChecks,
                    checkMotorConverterCombination,
                    _filterApplicator,
                    motorCalculator,
                    converterDataProvider,
                    axisDataForMotors
                ),
                new GearedMotorChecks.ConfigurationData(false, null, null, null),
                false, // Fail fast?
                isMechanicalSystemAvailable,
                withEmergencyCheck);

            // A result is added only when it carries GearedMotorData and its Ok_SumStatus passes
            // the suitability filter in AlwaysDropNonSuitables mode.
            if (gearedMotorData is {
                    GearedMotorData: { } validAdapterGearedMotorData
                } && _filterApplicator.IsFilterFulfilled_Suitability(validAdapterGearedMotorData.Ok_SumStatus,
                    SuitabilityFilterApplicationMode.AlwaysDropNonSuitables))
            {
                adapterGearedMotorList.Add(validAdapterGearedMotorData);
            }
        }
    }
}
