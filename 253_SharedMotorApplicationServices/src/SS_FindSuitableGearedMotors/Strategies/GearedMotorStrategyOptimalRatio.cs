/*
 * Finds geared-motor candidates by pairing each motor product with gearboxes, and stops as soon as
 * enough results have been gathered. DetermineGearedMotors groups the gearboxes by type and size
 * once, then walks the motors in order. For each motor with operational data,
 * FindGearboxesForSingleMotor resolves the voltages and the converter series, then passes the
 * search on to the inherited FindGearboxesForSingleMotorOrDriveSystem.
 * CheckMotorGearboxCombination rates one motor–gearbox pair and returns null when the pair fails a
 * stage, such as the cached gearbox check, the preliminary checks or the curve lookup. Progress
 * advances by 80 units in total, spread over the motors, and cancellation is checked after each
 * motor.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using System.Collections.Generic;
using System.Linq;
using System.Threading;


namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors.Strategies
{
    /// <summary>
    /// Declares no fields; the dependencies it needs are stored by the base constructor, and
    /// SpeedUtilDependencies is read back later during the per-pair check.
    /// </summary>
    internal class GearedMotorStrategyOptimalRatio : GearedMotorOptimalRatioStrategyBase, IGearedMotorDimensionStrategy
    {
        /// <summary>
        /// Passes every dependency straight to the base class, so the inherited ratio-optimization
        /// search and this class's overrides share the same checks, filters and Hydra calculator.
        /// </summary>
        public GearedMotorStrategyOptimalRatio(IGearboxChecks gearboxChecks, IFilterApplication filterApplicator,
            IHydraCalculator hydraCalculator, SpeedUtilizationDependencies speedUtilDependencies) :
            base(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies)
        {
        }

        /// <summary>
        /// Results are added one motor at a time, so the returned list can hold more entries than
        /// requiredListSize.
        /// </summary>
        public IReadOnlyList<GearedMotorOrDriveSystemData> DetermineGearedMotors(
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters, AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            MotorVoltageData4SearchServices motorVoltageHelper, IReadOnlyList<GearBoxProductData> gearBoxes,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
            IHydraCalculator hydraCalculator, bool isMechanicalSystemAvailable,
            bool withEmergencyCheck, StandardSupplySystem stdSupplySystem, ProgressReporter progressReporter,
            CancellationToken cancelToken, IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider, IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            int requiredListSize)
        {
            // This list is returned as it stands, empty, when the motor list is null or has no
            // entries.
            List<GearedMotorOrDriveSystemData> gearboxListOfSingleMotor = new List<GearedMotorOrDriveSystemData>();
            if (motorProductsWithThermalParam == null)
                return gearboxListOfSingleMotor;
            if (!motorProductsWithThermalParam.Any())
                return gearboxListOfSingleMotor;

            // Lists of gearboxes grouped by GearboxTypeAndSizeProperties
            Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>> gearboxList =
                base.GroupGearboxesByTypeAndSize(gearBoxes);


            // Each motor is given an equal share of 80 progress units; with 4 motors each
            // processed motor steps forward by 20.
            double currentIterationProgress = 80 / (double)motorProductsWithThermalParam.Count;
            for (int i = 0; i < motorProductsWithThermalParam.Count; ++i)
            {
                MotorProductDataWithThermalParameter ith_motor = motorProductsWithThermalParam[i];
                // Skipped motors do not step the progress reporter, so the total reported can stay
                // below 80.
                if (!ith_motor.MotorProductData.IsOperationalDataAvailable)
                    continue;
                
                IReadOnlyList<GearedMotorOrDriveSystemData> currentGearboxesList = FindGearboxesForSingleMotor(ith_motor, gearboxList,
                    motorPortfolioSettings, dimensioningSpecifications, motorProductFilters, motorVoltageHelper, loadsOnGearboxOutput,
                    brakeProducts, combinationDataDictionary, hydraCalculator, isMechanicalSystemAvailable,
                    stdSupplySystem, motorCurveDataProvider,
                    motorDimSpecChecks4FindSuitable, gearboxDimSpecChecks4FindSuitable,
                    converterDataProvider, checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider);
                // Cancellation is checked after the search for one motor finishes and before its
                // results are kept, so a cancelled search discards the last motor's results by
                // throwing.
                cancelToken.ThrowIfCancellationRequested();

                // A null or empty result from the per-motor search adds nothing but still counts
                // toward progress.
                if (currentGearboxesList != null && currentGearboxesList.Count > 0)
                    gearboxListOfSingleMotor.AddRange(currentGearboxesList);

                progressReporter.StepForwardBy(currentIterationProgress);

                // Example: with requiredListSize 10, a first motor giving 6 results and a second
                // giving 7 leave 13 entries and stop the loop; a requiredListSize of zero or less
                // stops it after the first motor that is processed.
                if (gearboxListOfSingleMotor.Count >= requiredListSize)
                    break;
            }

            return gearboxListOfSingleMotor;
        }

        /// <summary>
        /// Gets the voltage and converter assumptions for one motor, then runs the inherited geared
        /// search with them; returns an empty list when no voltage data can be found.
        /// </summary>
        private IReadOnlyList<GearedMotorOrDriveSystemData> FindGearboxesForSingleMotor(
            MotorProductDataWithThermalParameter motorWithThermalParam,
            Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>> groupedGearboxes,
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            MotorVoltageData4SearchServices motorVoltageHelper,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
            IHydraCalculator hydraCalculator, bool isMechanicalSystemAvailable,
            StandardSupplySystem stdSupplySystem,
            IMotorCurveDataProvider motorCurveDataProvider,
            IMotorDimSpecChecks motorDimSpecChecks, IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination, IAxisDataForMotors axisDataForMotors,
            IDeraterFactoryProvider deraterFactoryProvider)
        {
            IReadOnlyList<GearedMotorOrDriveSystemData> currentGearboxesList =
                new List<GearedMotorOrDriveSystemData>();
            
            // When the motor's series has no entry, combinationList stays null and is passed on as
            // null to the voltage lookup.
            combinationDataDictionary.TryGetValue(motorWithThermalParam.MotorProductData.BasicData.SeriesId,
                out List<MotorFreqConvCombinationData> combinationList);
            
            MotorVoltageData assumedVoltagesAndFreqConv =
                motorVoltageHelper.GetMotorVoltageDataForMotorDimensioning(motorWithThermalParam.MotorProductData.BasicData.SeriesId, 
                    motorWithThermalParam.MotorProductData.OperationalData.FreqConvSeriesId, combinationList, converterDataProvider.GetRelevantConverterSeriesInfos());
            
            // Without assumed voltage data the motor cannot be dimensioned, so it contributes no
            // geared motors.
            if (assumedVoltagesAndFreqConv is null)
                return currentGearboxesList;
            
            // Only an explicit Yes makes a brake required; any other value of the setting is
            // treated as no brake.
            bool isBrakeRequired = (dimensioningSpecifications.MotorDimSpecs.BrakeRequired ==
                                    BrakeRequired.Yes);
            // -1 marks the case where no converter series was assumed or selected.
            int freqConvSeriesId = assumedVoltagesAndFreqConv.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId ?? -1;
            currentGearboxesList = FindGearboxesForSingleMotorOrDriveSystem(
                motorWithThermalParam, assumedVoltagesAndFreqConv, freqConvSeriesId,
                groupedGearboxes, motorPortfolioSettings, dimensioningSpecifications,
                motorProductFilters, loadsOnGearboxOutput, brakeProducts,
                combinationDataDictionary, hydraCalculator, isMechanicalSystemAvailable,
                isBrakeRequired, stdSupplySystem, motorCurveDataProvider,
                motorDimSpecChecks, gearboxDimSpecChecks, converterDataProvider,
                checkMotorConverterCombination, axisDataForMotors, deraterFactoryProvider);
            return currentGearboxesList;
        }

        /// <summary>
        /// Returns null as soon as any stage rejects the pair, otherwise the result of the final
        /// geared-motor calculation; the gearbox stage runs first because the motor checks that
        /// follow use the checked gearbox.
        /// </summary>
        public override IGearedMotorForRatioOptimization CheckMotorGearboxCombination(
            MotorProductDataWithThermalParameter motorWithThermalParam, GearBoxProductData gearbox,
            IReadOnlyList<GearBoxAdapterProductData> matchingAdapters, 
            MechanicalBrakeProductData relevantBrake, GearedMotorDimensioningContext dimensioningContext,
            IHydraCalculator hydraCalculator, IFilterApplication filterApplicator,
            bool isMechanicalSystemAvailable, bool withEmergencyCheck,
            IMotorCurveDataProvider motorCurveDataProvider,
            IMotorDimSpecChecks motorDimSpecChecks, IGearboxDimSpecChecks gearboxDimSpecChecks,
            IConverterDataProvider converterDataProvider, 
            ICheckMotorConverterCombination checkMotorConverterCombination, IAxisDataForMotors axisDataForMotors,
            IDeraterFactoryProvider deraterFactoryProvider,
            bool currentCalculationAllowed, List<CurrentPointInCurrentMap> currentMap)
        {
            MotorProductData motorProductData = motorWithThermalParam.MotorProductData;
            // 1. Check the gearbox:
            //     - Check basic gearbox dimensioning specifications (this needs to be done before the ratio optimization)
            //     - Apply the filters
            //     - Do the preliminary checks
            if (!GearboxCache.TryGetCheckedValidGearbox(gearboxDimSpecChecks, 
                    gearbox, motorProductData.BasicData.CoolingMethod,
                    dimensioningContext.LoadsOnGearboxOutput, 
                    ThermalModelSwitch.UseThermalModel(motorWithThermalParam, gearbox), 
                    out GearBoxWithResults checkedGearbox))
                return null;

            if (!GearedMotorChecks.DoesGearedMotorSurvivePreliminaryChecks(
                    dimensioningContext.Filters, dimensioningContext.LoadsOnGearboxOutput, 
                    motorProductData, checkedGearbox, 
                    hydraCalculator))
                return null;

            // 2. Check the motor
            // 2.1 Check the dimensioning specifications (this needs to be done before the ratio optimization).
            //     Since some of the checks may change the cooling method (e.g. for LI => Derating) this check needs
            //     to be done after the gearbox check. The cooling method influences the gearbox checks!
            // 2.2 Apply the filters
            var deraterFactory = dimensioningContext.PortfolioSelection;
            // The local named deraterFactory holds the portfolio selection; only its ambient
            // conditions, together with the motor and the checked gearbox product, decide which
            // derater factory is used.
            var deraterFactory2Use = DeraterFactoryHelper.GetDerater2Use(deraterFactoryProvider, motorWithThermalParam, checkedGearbox.ProductData, deraterFactory.AmbientConditions);
            
            // The curves depend on the gearbox as well as the motor, so they are fetched for each
            // pair rather than once per motor.
            IMotorCurveDataContent curves4MotorGearboxCombination =
                GetCurves4MotorGearboxCombination(motorWithThermalParam, gearbox, dimensioningContext, motorCurveDataProvider);
            
            if (curves4MotorGearboxCombination is null)
                return null;
            
            // The environmental adjustments combine a new curve builder factory, the chosen
            // derater and the axis data for motors; the results calculator below uses them.
            MotorEnvironmentalAdjustments motorAdjusted =
                new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), deraterFactory2Use, axisDataForMotors);

            // The empty calculator is the fallback, kept when either the speed utilization factory
            // or the portfolio selection is missing.
            ISpeedUtilizationCalculator speedUtilizationCalculator = new EmptySpeedUtilizationCalculator();

            if (SpeedUtilDependencies?.SpeedUtilizationFactory is not null && dimensioningContext?.PortfolioSelection is not null)
            {
                // Both cable values are nullable and are passed on unchanged, so a missing cable
                // length or resistance reaches the cable data as null.
                double? powerCableAssumedLength = dimensioningContext.MotorDimensioningSpecifications?.AssumedOrSelectedMotorCableLength?.Value;
                double? powerCableResistance = motorWithThermalParam.MotorProductData.OperationalData.DefaultResistancePerMeter?.Value;
                var powerCableData = new PowerCableData4SpeedUtilization(powerCableAssumedLength, powerCableResistance, SpeedUtilDependencies.PowerCableInfoProvider);
                // The calculator is built from the motor solution, the motor technology, whether
                // the converter is integrated, the motor terminal voltage, the maximum speed and
                // the curves of this pair.
                speedUtilizationCalculator =  SpeedUtilDependencies.SpeedUtilizationFactory.CreateCalculator(dimensioningContext.PortfolioSelection.MotorSolution,
                    motorWithThermalParam.MotorProductData.BasicData.MotorTechnology,
                    dimensioningContext.PortfolioSelection.IsConverterIntegrated, dimensioningContext.Voltages.MotorTerminalVoltage,
                    motorWithThermalParam.MotorProductData.OperationalData.MaxSpeed!.Value, curves4MotorGearboxCombination, powerCableData);
            }
            
            // Uses an empty time-curve builder, and the current map and permission to calculate
            // currents come from the caller.
            IMotorResultsCalculator motorResultsCalculator = new MotorResultsCalculator(motorAdjusted, currentCalculationAllowed, speedUtilizationCalculator, 
                currentMap, null, new TimeCurveBuilderEmpty(), new MotorEncoderSafetyChecks(), null);

            // Rated torque falls back to 0 when operational data is missing; only the curves after
            // the converter are filled, while the curves after the adapter and after the brake
            // stay null.
            GearedMotorChecks.GearedMotorDataAndCurves gearedMotorData = new GearedMotorChecks.GearedMotorDataAndCurves(
                checkedGearbox, motorProductData, 
                motorProductData.OperationalData?.RatedTorque.Value ?? 0,
                null, 
                relevantBrake,
                (motorCurveDataAfterConverter :curves4MotorGearboxCombination,
                    motorCurveDataAfterAdapter: null,
                    motorCurveDataAfterBrake: null)
                );

            // Bundles the checkers and calculators for the final calculation, with a new portfolio
            // settings checker created for each pair.
            var auxInterfaces = new GearedMotorChecks.AuxiliaryInterfaces(
                portfolioSelectionChecker: new PortfolioSettingsChecks(), motorDimSpecChecks: motorDimSpecChecks,
                checkMotorConverterCombination: checkMotorConverterCombination, filterApplicator: filterApplicator,
                motorResultsCalculator: motorResultsCalculator, converterDataProvider: converterDataProvider, 
                axisDataForMotors: axisDataForMotors);
            // Configuration is switched off, so its three related values are left null.
            var configurationData = new GearedMotorChecks.ConfigurationData(useConfiguration: false, null, null, null);

            // The literal false is passed in the position just before isMechanicalSystemAvailable
            // and withEmergencyCheck, and the returned data becomes this pair's result.
            return GearedMotorChecks.CalculateSingleDirectlyGearedMotorData(dimensioningContext, gearedMotorData, auxInterfaces, configurationData,
                false, isMechanicalSystemAvailable, withEmergencyCheck);
        }

        private IMotorCurveDataContent GetCurves4MotorGearboxCombination(MotorProductDataWithThermalParameter motorProductDataWithThermalParam,
            GearBoxProductData gbProductData, GearedMotorDimensioningContext dimContext, IMotorCurveDataProvider motorCurveDataProvider)
        {
            // Curves are chosen with the supply system, ambient temperature and voltage from the
            // dimensioning context; a null result makes the caller reject the pair.
            return MotorCurveDataHelper.GetMotorCurveData(motorCurveDataProvider, motorProductDataWithThermalParam, gbProductData, dimContext.StdSupplySystem,
                dimContext.PortfolioSelection.AmbientConditions.CommonConditions.AmbientTemperature, dimContext.Voltages.VoltageForOperationalDataAndCurves);
        }
    }
}
