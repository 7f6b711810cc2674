/*
 * Searches a list of motors for adapter-mounted geared motor candidates. For each motor that has
 * operational data, the gearboxes, grouped by type and size, are cut down to those with a matching
 * default adapter. An inherited optimal-ratio overload then searches each group, giving at most
 * one candidate per group. DetermineGearedMotors drives the per-motor loop.
 * FindGearboxesForSingleMotor prepares voltage data, brake, start ratio, dimensioning context and
 * current map once per motor. CheckMotorGearboxCombination evaluates a single motor–gearbox pair,
 * picking the adapter through a per-gearbox cache that lives as long as the strategy instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.BrakeCalculations;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors.Strategies
{
    /// <summary>
    /// Adapter-specific variant of the optimal-ratio strategy: adds adapter matching before the
    /// inherited ratio search and supplies the combination check that includes adapter selection.
    /// </summary>
    internal class AdapterGearedMotorStrategyOptimalRatio : GearedMotorOptimalRatioStrategyBase,
                                                            IAdapterGearedMotorDimensionStrategy
    {
        /// <summary>
        /// Cache of adapter check results, keyed first by gearbox id; each inner dictionary is
        /// handed to GetCheckedAdapterWithResults for that gearbox. Nothing in this class clears
        /// it, so results persist across motors and across DetermineGearedMotors calls on the same
        /// instance.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, GearboxAdapterWithResults>>
           _checkedAdapters4Gearbox;

        /// <summary>
        /// Kept alongside the base copy; used for adapter selection and for the final geared motor
        /// calculation in CheckMotorGearboxCombination.
        /// </summary>
        private readonly IFilterApplication _filterApplicator;

        /// <summary>
        /// The same filter applicator goes to the base constructor and into the local field, so
        /// both layers filter with one instance.
        /// </summary>
        public AdapterGearedMotorStrategyOptimalRatio( IGearboxChecks gearboxChecks,
                                                       IFilterApplication filterApplicator,
                                                       IHydraCalculator hydraCalculator,
                                                       SpeedUtilizationDependencies speedUtilDependencies ) :
           base( gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies )
        {
            _checkedAdapters4Gearbox = new Dictionary<string, Dictionary<string, GearboxAdapterWithResults>>();
            _filterApplicator        = filterApplicator;
        }

        /// <summary>
        /// Returns the concatenated candidates of all searched motors, in motor order. An empty
        /// list is returned when no motors are given.
        /// </summary>
        public IReadOnlyList<AdapterGearedMotorData> DetermineGearedMotors( MotorPortfolioSelectionSettings motorPortfolioSettings,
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
                                                                            System.Threading.CancellationToken cancelToken,
                                                                            IMotorCurveDataProvider motorCurveDataProvider,
                                                                            IDeraterFactoryProvider deraterFactoryProvider,
                                                                            IMotorDimSpecChecks motorDimSpecChecks,
                                                                            IGearboxDimSpecChecks gearboxDimSpecChecks,
                                                                            IConverterDataProvider converterDataProvider,
                                                                            ICheckMotorConverterCombination checkMotorConverterCombination,
                                                                            IAxisDataForMotors axisDataForMotors,
                                                                            int requiredListSize )
        {
            var retVal = new List<AdapterGearedMotorData>();
            // A null or empty motor list returns before grouping, which also keeps the progress
            // division below from dividing by zero.
            if( motorProductsWithThermalParam == null )
                return retVal;
            if( !motorProductsWithThermalParam.Any() )
                return retVal;

            // Grouping is done once and the groups are reused for every motor. Callees copy a
            // group before trimming it, so these lists stay intact.
            Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>> groupedGearboxes =
               GroupGearboxesByTypeAndSize( gearBoxes );

            // The motor loop covers 40 percent of the progress bar, split evenly. For example, 8
            // motors give 5 percent per searched motor.
            double reportingPercentageForMotor = 40d / motorProductsWithThermalParam.Count;

            foreach( MotorProductDataWithThermalParameter motorWithThermalParam in motorProductsWithThermalParam )
            {
                // Motors without operational data are skipped entirely, because rated speed,
                // frequency and connection are read from it further down.
                if( !motorWithThermalParam.MotorProductData.IsOperationalDataAvailable )
                    continue;
                IReadOnlyList<AdapterGearedMotorData> foundGearedMotors = FindGearboxesForSingleMotor( motorWithThermalParam, groupedGearboxes, gearboxes2Adapters,
                      motorPortfolioSettings, dimensioningSpecifications, motorProductFilters, motorVoltageHelper,
                      loadsOnGearboxOutput, brakeProducts, combinationDataDictionary, hydraCalculator, isMechanicalSystemAvailable, withEmergencyCheck,
                      stdSupplySystem, motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider, checkMotorConverterCombination, 
                      axisDataForMotors, deraterFactoryProvider );

                // Cancellation is checked after each motor's full search, so a running motor
                // search finishes before the exception is thrown.
                cancelToken.ThrowIfCancellationRequested();

                // The single-motor search returns null when no start ratio can be derived and an
                // empty list in other no-result cases, so both are treated alike here.
                if( foundGearedMotors != null && foundGearedMotors.Count > 0)
                    retVal.AddRange( foundGearedMotors );

                progressReporter.StepForwardBy( reportingPercentageForMotor );

                // The size check runs only after a whole motor's results are added, so the list
                // can exceed the requested size. For example, with requiredListSize 5 and motors
                // yielding 3 and then 4 candidates, 7 are returned.
                if( retVal.Count >= requiredListSize )
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Collects one optimal-ratio candidate per gearbox group for a single motor, sharing the
        /// per-motor setup (voltage, brake, context, current map) across all groups.
        /// </summary>
        private IReadOnlyList<AdapterGearedMotorData> FindGearboxesForSingleMotor( MotorProductDataWithThermalParameter motorWithThermalParam,
                                                                                   Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>> groupedGearboxes,
                                                                                   Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters,
                                                                                   MotorPortfolioSelectionSettings motorPortfolioSettings,
                                                                                   GearedDimensioningSpecifications dimensioningSpecifications,
                                                                                   ProductFilterSettings motorProductFilters,
                                                                                   MotorVoltageData4SearchServices motorVoltageHelper,
                                                                                   AllLoadsAtStage loadsOnGearboxOutput,
                                                                                   IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
                                                                                   IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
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
                                                                                   IDeraterFactoryProvider deraterFactoryProvider )
        {
            var retVal = new List<AdapterGearedMotorData>();
            // TryGetValue leaves combinationData null when the motor series has no entry; that
            // null is passed on to the voltage lookup and the context.
            combinationDataDictionary.TryGetValue( motorWithThermalParam.MotorProductData.BasicData.SeriesId,
                out List<MotorFreqConvCombinationData> combinationData );
            MotorVoltageData motorVoltageData =
               motorVoltageHelper.GetMotorVoltageDataForMotorDimensioning( motorWithThermalParam.MotorProductData.BasicData.SeriesId,
                  motorWithThermalParam.MotorProductData.OperationalData.FreqConvSeriesId, combinationData,
                  converterDataProvider.GetRelevantConverterSeriesInfos() );

            // Without usable voltage data no curves or context can be built, so the motor yields
            // no candidates.
            if( motorVoltageData == null )
                return retVal;

            MechanicalBrakeProductData selectedBrake =
               MechanicalBrakesHelper.GetRelevantBrake( motorWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                                                        motorWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions, brakeProducts );

            // The start ratio is derived from the motor's rated speed and the output loads. It is
            // the seed for the ratio optimization in every gearbox group.
            double? userChosenRatio = GetStartRatio( motorWithThermalParam.MotorProductData.OperationalData.RatedSpeed.Value,
                                                     loadsOnGearboxOutput );

            // Returns null rather than an empty list. The caller's null check covers this.
            if( !userChosenRatio.HasValue )
                return null;

            // The context bundles everything shared by all groups for this motor. A missing
            // converter series is encoded as -1.
            var dimensioningContext =
               new GearedMotorDimensioningContext( motorPortfolioSettings,
                  dimensioningSpecifications.GearedSpecificDimSpecs, dimensioningSpecifications.MotorDimSpecs, motorProductFilters,
                  motorVoltageData, loadsOnGearboxOutput, combinationData, stdSupplySystem, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId ?? -1 );

            // Current calculation defaults to not allowed when no speed-utilization dependencies
            // were supplied.
            bool currentCalculationAllowed = SpeedUtilDependencies?.DbAdapterForMotorSeries.IsCurrentCalculationAllowed( motorWithThermalParam.MotorProductData.BasicData.SeriesId ) ?? false;
            List< CurrentPointInCurrentMap> currentMap = null;
            // A current map is loaded only for motors whose calculation method is CurrentMap;
            // otherwise null is passed on. The frequency is cast to int, which truncates any
            // fractional part.
            if( CurrentCalculationMethod.CurrentMap == motorWithThermalParam.MotorProductData.BasicData.CurrentCalculationMethod )
                currentMap = SpeedUtilDependencies?.DbAdapterForMotors.GetCurrentMap4Motor( motorWithThermalParam.MotorProductData.DataId.GetBaseTypeOrderNumber(),
                                                                      motorWithThermalParam.MotorProductData.DataId.GetBaseTypeShortOptions(), motorWithThermalParam.MotorProductData.OperationalData.Connection,
                                                                      (int) motorWithThermalParam.MotorProductData.OperationalData.Frequency.Value, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId );

            // ReSharper disable once PossibleInvalidOperationException
            foreach( KeyValuePair<GearboxTypeAndSizeProperties, List<GearBoxProductData>> vg in groupedGearboxes )
            {
                // One search per type-and-size group. A null result means no gearbox in that group
                // worked with this motor, and the group contributes nothing.
                AdapterGearedMotorData gearedMotorData = FindGearboxWithOptimalRatioForMotor(motorWithThermalParam, vg.Value, gearboxes2Adapters, userChosenRatio.Value, selectedBrake, 
                    dimensioningContext, hydraCalculator, isMechanicalSystemAvailable, withEmergencyCheck,
                    motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                    checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider, currentCalculationAllowed, currentMap);
                if( gearedMotorData != null )
                    retVal.Add( gearedMotorData );
            }

            return retVal;
        }

        /// <summary>
        /// Narrows one gearbox group to gearboxes with matching adapters, runs the inherited ratio
        /// search on them and converts the winner to adapter geared motor data.
        /// </summary>
        private AdapterGearedMotorData FindGearboxWithOptimalRatioForMotor(MotorProductDataWithThermalParameter motorWithThermalParam,
                                                                           List<GearBoxProductData> gearboxGroup,
                                                                           Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters,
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
                                                                           List<CurrentPointInCurrentMap> currentMap )
        {
            // Copy the group because FindMatchingAdapters removes entries from the list it
            // receives. Without the copy, gearboxes would vanish from the shared groups for all
            // later motors.
            var gearboxesOfTypeAndSize = new List<GearBoxProductData>( gearboxGroup.Count );
            gearboxesOfTypeAndSize.AddRange( gearboxGroup );

            // After this call the copy holds only gearboxes that have an entry in
            // matchingAdapters, so the ratio search sees consistent inputs.
            IReadOnlyDictionary<string, IReadOnlyList<GearBoxAdapterProductData>> matchingAdapters =
               FindMatchingAdapters( motorWithThermalParam.MotorProductData,
                                     gearboxesOfTypeAndSize,
                                     gearboxes2Adapters );

            // An empty dictionary means no gearbox in the group has a usable adapter for this
            // motor, so the group is skipped.
            if( !matchingAdapters.Any() )
                return null;

            IGearedMotorForRatioOptimization gMotor =
                FindGearboxWithOptimalRatioForMotor( motorWithThermalParam, gearboxesOfTypeAndSize, matchingAdapters, startRatio,
                    relevantBrake, dimensioningContext, hydraCalculator, isMechanicalSystemAvailable, withEmergencyCheck,
                    motorCurveDataProvider, motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider, checkMotorConverterCombination,
                    axisDataForMotors, deraterFactoryProvider, currentCalculationAllowed, currentMap );

            // A null winner from the ratio search propagates as null.
            return gMotor?.GetAdapterGearedMotorData();
        }

        /// <summary>
        /// Returns, by gearbox id, the adapters usable with this motor, and removes from the passed
        /// list every gearbox that has none. For example, with gearboxes A and B where only B has a
        /// match, the result holds B only and the list shrinks to B.
        /// </summary>
        private static IReadOnlyDictionary<string, IReadOnlyList<GearBoxAdapterProductData>> FindMatchingAdapters(MotorProductData motor,
                                                                                                                  List<GearBoxProductData> gearboxes,
                                                                                                                  Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            var retVal = new Dictionary<string, IReadOnlyList<GearBoxAdapterProductData>>();

            var gearboxesWithoutAdapters = new List<GearBoxProductData>();

            foreach( GearBoxProductData gearbox in gearboxes )
            {
                // A gearbox absent from the adapter map leaves adapters null; FindAll is then
                // skipped and the gearbox counts as having no adapters.
                gearboxes2Adapters.TryGetValue( gearbox.GeneralData.Id, out List<GearBoxAdapterProductData> adapters );

                // An adapter qualifies when at least one of its matching entries is marked default
                // and its motor article number is mergeable with the motor's order number.
                // List.Find returns null when no entry qualifies.
                List<GearBoxAdapterProductData > matchingAdapters = adapters?.FindAll( ad => ad.MatchingData.Find( matchingData => matchingData.IsDefault &&
                                                                        OrderNumberOperations.IsMergeable(motor.OrderNumberAndShortOptionsMerged.OrderNumber, matchingData.MatchArtnumMotor) )!=null);

                // A gearbox id that occurs twice is written twice here, and the later adapter list
                // replaces the earlier one.
                if( matchingAdapters == null || !matchingAdapters.Any() )
                    gearboxesWithoutAdapters.Add( gearbox );
                else
                    retVal[gearbox.GeneralData.Id] = matchingAdapters;
            }

            // Removal happens after the loop because removing from the list while enumerating it
            // would throw an InvalidOperationException. List.Remove drops only the first equal
            // element.
            foreach( GearBoxProductData gg in gearboxesWithoutAdapters )
            {
                gearboxes.Remove( gg );
            }

            return retVal;
        }

        /// <summary>
        /// Overrides the base strategy's combination check. Any failed stage returns null, and the
        /// remaining stages are then not run.
        /// </summary>
        public override IGearedMotorForRatioOptimization CheckMotorGearboxCombination( MotorProductDataWithThermalParameter motorWithThermalParam,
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
                                                                                       List<CurrentPointInCurrentMap> currentMap)
        {
            MotorProductData motor = motorWithThermalParam.MotorProductData;

            // The inner cache for this gearbox is created on first use and registered at once, so
            // later motors reuse earlier adapter check results for the same gearbox.
            if( !_checkedAdapters4Gearbox.TryGetValue(gearbox.GeneralData.Id, out Dictionary<string, GearboxAdapterWithResults> checkedAdapters ) )
            {
                checkedAdapters = new Dictionary<string, GearboxAdapterWithResults>();
                _checkedAdapters4Gearbox.Add( gearbox.GeneralData.Id, checkedAdapters );
            }

            // The gearbox must pass its dimensioning checks, with the thermal model switched per
            // motor and gearbox, before any adapter or motor work is done.
            if( !GearboxCache.TryGetCheckedValidGearbox(gearboxDimSpecChecks, gearbox,
                    motorWithThermalParam.MotorProductData.BasicData.CoolingMethod,
                    dimensioningContext.LoadsOnGearboxOutput, ThermalModelSwitch.UseThermalModel( motorWithThermalParam, gearbox ),
                    out GearBoxWithResults gbWithResults))
            {
                return null;
            }

            // Cheap filter and load checks on the motor with the checked gearbox, run before
            // curves are built.
            if( !GearedMotorChecks.DoesGearedMotorSurvivePreliminaryChecks(dimensioningContext.Filters, dimensioningContext.LoadsOnGearboxOutput, motor,
                    gbWithResults, hydraCalculator ))
            {
                return null;
            }

            // The adapter is chosen against the loads on the gearbox input (not the output),
            // filling or reading the per-gearbox cache. Null means no matching adapter passes.
            GearboxAdapterWithResults adapterWithResults = AdapterGearedStrategyFunctions.GetCheckedAdapterWithResults( matchingAdapters, gbWithResults.LoadsOnGearboxInput,
                checkedAdapters, _filterApplicator );

            if( adapterWithResults == null )
                return null;

            // Curves depend on the motor, gearbox, supply system, ambient temperature and voltage.
            // Missing curves end the check for this pair.
            IMotorCurveDataContent motorCurveDataContent = GetCurves4MotorGearboxCombination(
                motorWithThermalParam, gearbox, adapterWithResults.ProductData, dimensioningContext, motorCurveDataProvider );

            if( motorCurveDataContent == null )
                return null;

            // The derater is selected from the motor, the gearbox and the ambient conditions, and
            // feeds the environmental adjustments below.
            IDerater derater4Motor =
               DeraterFactoryHelper.GetDerater2Use( deraterFactoryProvider,
                  motorWithThermalParam, gbWithResults.ProductData, dimensioningContext.PortfolioSelection.AmbientConditions );

            // Speed utilization and time curves are replaced by empty implementations, and no
            // systemic stall current or load data provider is given. Only the environmental
            // adjustments, current settings and encoder safety checks contribute real work here.
            var motorResultCalculator =
                new MotorResultsCalculator( motorEnvironmentalAdjustments: new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater4Motor, axisDataForMotors ),
                                            isCurrentCalculationAllowed: currentCalculationAllowed,
                                            new EmptySpeedUtilizationCalculator(), currentMap,
                                            systemicStallCurrent: null, timeCurveBuilder: new TimeCurveBuilderEmpty(), motorEncoderSafetyChecks: new MotorEncoderSafetyChecks(), loadDataProvider: null );

            // The motor's rated torque defaults to 0 when operational data is missing.
            // Configuration data is disabled, and the brake is passed without a prior suitability
            // check.
            return GearedMotorChecks.CalculateSingleAdapterGearedMotorData( dimensioningContext,
                new GearedMotorChecks.GearedMotorDataAndCurves(gbWithResults, adapterWithResults, motor, motor.OperationalData?.RatedTorque.Value ?? 0,
                    null, relevantBrake, (motorCurveDataContent, null, null)),
                new GearedMotorChecks.AuxiliaryInterfaces(new PortfolioSettingsChecks(), motorDimSpecChecks, checkMotorConverterCombination,
                    _filterApplicator, motorResultCalculator, converterDataProvider, axisDataForMotors),
                new GearedMotorChecks.ConfigurationData(false, null, null, null),
                    brakeSuitabilityPerformed: false,
                    isMechanicalSystemAvailable: isMechanicalSystemAvailable,
                    withEmergencyCheck: withEmergencyCheck);
        }

        /// <summary>
        /// Thin wrapper that pulls supply system, ambient temperature and operating voltage out of
        /// the dimensioning context for the curve lookup.
        /// </summary>
        private IMotorCurveDataContent GetCurves4MotorGearboxCombination(MotorProductDataWithThermalParameter motorProductDataWithThermalParam,
                                                                         GearBoxProductData gbProductData,
                                                                         GearBoxAdapterProductData adapterProductData,
                                                                         GearedMotorDimensioningContext dimContext,
                                                                         IMotorCurveDataProvider motorCurveDataProvider)
        {
            // The ambient temperature is explicitly cast to double before being passed to the
            // curve helper.
            return MotorCurveDataHelper.GetMotorCurveData( motorCurveDataProvider, motorProductDataWithThermalParam, gbProductData,
                 dimContext.StdSupplySystem, (double) dimContext.PortfolioSelection.AmbientConditions.CommonConditions.AmbientTemperature, dimContext.Voltages.VoltageForOperationalDataAndCurves );
        }
    }
}
