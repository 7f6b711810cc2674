/*
 * For each motor, this code finds the gearboxes whose matching data fits the motor's order number
 * and collects the geared-motor or drive-system combinations that pass dimensioning.
 * DetermineGearedMotors walks the motors in the given order, filters the gearboxes for each one,
 * and hands the motor to CalculateSuitableGearedMotors. That method resolves voltage data, the
 * brake and the current-calculation inputs once per motor, then tests each gearbox through the
 * inherited GetSuitableGearedMotorOrDriveSystemProduct. Progress moves forward by an equal share
 * of 80 for each motor processed. Cancellation is checked after every motor and every gearbox, and
 * the search stops early once enough results are collected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors.Strategies
{
    /// <summary>
    /// Holds no state of its own. All constructor dependencies go to the base class, and
    /// SpeedUtilDependencies, read further down, comes from there.
    /// </summary>
    internal class GearedMotorStrategyAllRatios : GearedMotorAndDriveSystemAllRatiosStrategyBase, IGearedMotorDimensionStrategy
    {
        /// <summary>
        /// Only forwards the four dependencies to the base constructor; nothing is stored here.
        /// </summary>
        public GearedMotorStrategyAllRatios(
            IGearboxChecks gearboxChecks,
            IFilterApplication filterApplicator,
            IHydraCalculator hydraCalculator,
            Shared.Motor.DomainServices.SpeedUtilizationCalculations.SpeedUtilizationDependencies speedUtilDependencies)
            : base(gearboxChecks, filterApplicator, hydraCalculator, speedUtilDependencies)
        {
        }

        /// <summary>
        /// Results are ordered by motor, then by gearbox within each motor. requiredListSize is a
        /// soft limit: a motor's whole set is added before the count is checked. For example, with
        /// a limit of 5 and 4 results so far, a motor yielding 3 more returns 7.
        /// </summary>
        public IReadOnlyList<GearedMotorOrDriveSystemData> DetermineGearedMotors(MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            MotorVoltageData4SearchServices motorVoltageHelper,
            IReadOnlyList<GearBoxProductData> gearBoxes,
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
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            int requiredListSize)
        {
            List<GearedMotorOrDriveSystemData> gearedMotorOrDriveSystemDataList = new List<GearedMotorOrDriveSystemData>();

            // Each motor gets an equal share of 80 progress units, so 16 motors give 5 each. With
            // an empty motor list the double division gives infinity, but the loop body never runs
            // and an empty list is returned.
            double stepSize = 80.0 / motorProductsWithThermalParam.Count;

            foreach (MotorProductDataWithThermalParameter motorProductDataWithThermalParam in motorProductsWithThermalParam)
            {
                // Motors without operational data are skipped entirely. They get no gearbox
                // search, no progress step and no list-size check, so total progress can end below
                // 80.
                if (motorProductDataWithThermalParam.MotorProductData.IsOperationalDataAvailable)
                {
                    // A gearbox is kept when at least one of its MatchingData entries is mergeable
                    // with the motor's order number. Find returns null when no entry matches.
                    List<GearBoxProductData> relevantGearBoxes = gearBoxes
                        .Where(gb =>
                            gb.MatchingData.Find(m =>
                                OrderNumberOperations.IsMergeable(motorProductDataWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                                    m.MatchArtnum)) != null).ToList();
                    // Returns null when no voltage data can be determined for the motor, and a
                    // possibly empty list otherwise.
                    var gearedMotorSets = CalculateSuitableGearedMotors(dimensioningSpecifications,
                        loadsOnGearboxOutput,
                        motorPortfolioSettings,
                        motorProductFilters,
                        motorProductDataWithThermalParam,
                        motorVoltageHelper,
                        relevantGearBoxes,
                        combinationDataDictionary,
                        brakeProducts,
                        hydraCalculator,
                        isMechanicalSystemAvailable,
                        withEmergencyCheck,
                        stdSupplySystem,
                        motorCurveDataProvider,
                        deraterFactoryProvider,
                        motorDimSpecChecks4FindSuitable,
                        gearboxDimSpecChecks4FindSuitable,
                        converterDataProvider,
                        checkMotorConverterCombination,
                        axisDataForMotors,
                        cancelToken);

                    // Cancelling here throws after the motor's gearboxes have been evaluated.
                    // Results gathered so far are not returned.
                    cancelToken.ThrowIfCancellationRequested();

                    // A null result (no voltage data) and an empty result are treated the same:
                    // nothing is added.
                    if (gearedMotorSets != null && gearedMotorSets.Count > 0)
                    {
                        foreach (GearedMotorOrDriveSystemData gmData in gearedMotorSets)
                        {
                            gearedMotorOrDriveSystemDataList.Add(gmData);
                        }
                    }

                    progressReporter.StepForwardBy(stepSize);

                    // Checking only after a complete motor keeps each motor's combinations
                    // together in the output.
                    if (gearedMotorOrDriveSystemDataList.Count >= requiredListSize)
                    {
                        break;
                    }
                }
            }

            return gearedMotorOrDriveSystemDataList;
        }

        /// <summary>
        /// Evaluates one motor against every relevant gearbox and returns one entry per gearbox
        /// that passes. It returns null only when voltage data is missing.
        /// </summary>
        private IReadOnlyList<GearedMotorOrDriveSystemData> CalculateSuitableGearedMotors(
            GearedDimensioningSpecifications dimensioningSpecifications,
            AllLoadsAtStage loadsOnGearboxOutput,
            MotorPortfolioSelectionSettings motorPortfolioSettings,
            ProductFilterSettings motorProductFilters,
            MotorProductDataWithThermalParameter motorProductDataWithThermalParam,
            MotorVoltageData4SearchServices motorVoltageHelper,
            IReadOnlyList<GearBoxProductData> relevantGearBoxes,
            IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> combinationDataDictionary,
            IReadOnlyList<MechanicalBrakeProductData> brakeProductDataSets,
            IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            StandardSupplySystem stdSupplySystem,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            CancellationToken cancelToken)
        {
            List<GearedMotorOrDriveSystemData> theSuitableGearedMotors = new List<GearedMotorOrDriveSystemData>();

            // When the series has no entry, TryGetValue leaves combinationData null. That null is
            // passed on to the voltage helper and to the dimensioning context.
            combinationDataDictionary.TryGetValue(motorProductDataWithThermalParam.MotorProductData.BasicData.SeriesId, out List<MotorFreqConvCombinationData> combinationData);

            // The voltage data is chosen from the motor series, the converter series in the
            // operational data, the combination data and the relevant converter series infos.
            MotorVoltageData motorVoltageData =
                motorVoltageHelper.GetMotorVoltageDataForMotorDimensioning(motorProductDataWithThermalParam.MotorProductData.BasicData.SeriesId,
                    motorProductDataWithThermalParam.MotorProductData.OperationalData.FreqConvSeriesId,
                    combinationData,
                    converterDataProvider.GetRelevantConverterSeriesInfos());

            if (motorVoltageData == null)
            {
                return null;
            }

            // The brake is resolved once per motor from its order number and short options, and
            // the same brake is used for every gearbox.
            MechanicalBrakeProductData relevantBrake = MechanicalBrakesHelper.GetRelevantBrake(
                motorProductDataWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                motorProductDataWithThermalParam.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                brakeProductDataSets);

            // If SpeedUtilDependencies is null, the ?? makes this false. Only that reference is
            // null-checked; the adapter behind it is not.
            bool isSingleCurrentCalc = SpeedUtilDependencies?.DbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductDataWithThermalParam.MotorProductData.BasicData.SeriesId) ?? false;
            // Stays null unless the motor uses the CurrentMap calculation method and the
            // dependencies are present.
            List<CurrentPointInCurrentMap> currentMap = null;
            if (CurrentCalculationMethod.CurrentMap == motorProductDataWithThermalParam.MotorProductData.BasicData.CurrentCalculationMethod)
            {
                // The cast drops the fractional part of the frequency, so 59.9 becomes 59. The
                // converter series id is null when no converter series info is assumed or
                // selected.
                currentMap = SpeedUtilDependencies?.DbAdapterForMotors.GetCurrentMap4Motor(
                    motorProductDataWithThermalParam.MotorProductData.DataId.GetBaseTypeOrderNumber(),
                    motorProductDataWithThermalParam.MotorProductData.DataId.GetBaseTypeShortOptions(),
                    motorProductDataWithThermalParam.MotorProductData.OperationalData.Connection,
                    (int)motorProductDataWithThermalParam.MotorProductData.OperationalData.Frequency.Value,
                    motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
            }

            foreach (GearBoxProductData gearBoxProductData in relevantGearBoxes)
            {
                // The curve data depends on the gearbox as well as the motor, so it is fetched per
                // gearbox. The ambient temperature and the motor terminal voltage are passed in
                // for it.
                IMotorCurveDataContent motorCurveData =
                    MotorCurveDataHelper.GetMotorCurveData(motorCurveDataProvider,
                        motorProductDataWithThermalParam,
                        gearBoxProductData,
                        stdSupplySystem,
                        motorPortfolioSettings.AmbientConditions.CommonConditions.AmbientTemperature,
                        motorVoltageData.MotorTerminalVoltage);

                // A gearbox without curve data is skipped and contributes no result.
                if (motorCurveData == null)
                {
                    continue;
                }

                // A fresh context is built for each gearbox from the same per-motor values. A null
                // result means the combination failed the checks.
                GearedMotorOrDriveSystemDataWithLoads gearedMotorAndDriveSystemWithLoad = GetSuitableGearedMotorOrDriveSystemProduct(
                    new GearedMotorDimensioningContext(
                        motorPortfolioSettings,
                        dimensioningSpecifications.GearedSpecificDimSpecs,
                        dimensioningSpecifications.MotorDimSpecs,
                        motorProductFilters,
                        motorVoltageData,
                        loadsOnGearboxOutput,
                        combinationData),
                    gearBoxProductData,
                    relevantBrake,
                    hydraCalculator,
                    motorProductDataWithThermalParam,
                    converterDataProvider,
                    checkMotorConverterCombination,
                    axisDataForMotors,
                    isMechanicalSystemAvailable,
                    withEmergencyCheck,
                    motorCurveData,
                    deraterFactoryProvider,
                    motorDimSpecChecks4FindSuitable,
                    gearboxDimSpecChecks4FindSuitable,
                    isSingleCurrentCalc,
                    currentMap);

                // Checking after each gearbox lets a long gearbox list be interrupted partway
                // through one motor.
                cancelToken.ThrowIfCancellationRequested();

                if (gearedMotorAndDriveSystemWithLoad != null)
                {
                    // Only the product data is kept; the loads attached to it are dropped.
                    theSuitableGearedMotors.Add(gearedMotorAndDriveSystemWithLoad.GearedMotorOrDriveSystemData);
                }
            }

            // An empty list here means the motor had voltage data but no gearbox qualified. The
            // caller treats this the same as null.
            return theSuitableGearedMotors;
        }
    }
}
