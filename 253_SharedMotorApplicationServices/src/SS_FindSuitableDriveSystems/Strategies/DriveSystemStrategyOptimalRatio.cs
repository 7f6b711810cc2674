/*
 * Finds drive systems by grouping the gearboxes once by type and size and handing each motor,
 * together with those groups, to the base class search. This class supplies the check for a single
 * motor/gearbox pair. DetermineDriveSystems skips motors without operational data and routes each
 * remaining motor through FindGearboxesForSingleMotor to the base
 * FindGearboxesForSingleMotorOrDriveSystem, accumulating results until requiredListSize is
 * reached. CheckMotorGearboxCombination overrides the base's per-pair check. It rejects pairs that
 * fail gearbox validation or the preliminary geared-motor checks, and otherwise computes the
 * geared motor data with a calculator whose speed-utilization and time-curve parts are empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Sizer.Logging.Interfaces;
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
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.Curves;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems.Strategies;

internal class DriveSystemStrategyOptimalRatio
    : GearedMotorOptimalRatioStrategyBase, IDriveSystemDimensionStrategy
{
    #region constructor

    public DriveSystemStrategyOptimalRatio(IGearboxChecks gearboxChecks, IFilterApplication filterApplicator,
        IHydraCalculator hydraCalculator)
        : base(gearboxChecks, filterApplicator, hydraCalculator, null)
    {
    }

    #endregion

    #region public methods

    public IReadOnlyList<GearedMotorOrDriveSystemData>
        DetermineDriveSystems(MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput,
            IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            DriveSystemVoltageData driveSystemVoltageData, IReadOnlyList<GearBoxProductData> gearBoxes,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts, IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable, bool withEmergencyCheck,
            StandardSupplySystem stdSupplySystem,
            ProgressReporter progressReporter, CancellationToken cancelToken,
            IMotorCurveDataProvider motorCurveDataProvider, IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors, int requiredListSize)
    {
        var result = new List<GearedMotorOrDriveSystemData>();
        // An empty motor list returns an empty result before any gearbox grouping or progress
        // reporting takes place.
        if (motorProductsWithThermalParam != null && !motorProductsWithThermalParam.Any())
        {
            return result;
        }

        // Gearboxes are grouped once, before the motor loop, and the same dictionary is shared by
        // every motor's search.
        var dictionary = GroupGearboxesByTypeAndSize(gearBoxes);

        // Sets the share of 80 per motor. Motors skipped below for lacking operational data
        // advance nothing, so with 5 motors of which 2 lack data, only 3 × 16 = 48 is reported.
        var progress = 80d / motorProductsWithThermalParam.Count;

        foreach (var singleMotorWithThermalParam in motorProductsWithThermalParam)
        {
            // Motors without operational data are skipped entirely: they get no search, no
            // cancellation check and no progress step.
            if (singleMotorWithThermalParam.MotorProductData.IsOperationalDataAvailable)
            {
                var gearboxesAdjusted =
                    FindGearboxesForSingleMotor(singleMotorWithThermalParam, dictionary, motorPortfolioSettings,
                        dimensioningSpecifications, motorProductFilters, driveSystemVoltageData,
                        loadsOnGearboxOutput, brakeProducts, hydraCalculator,
                        isMechanicalSystemAvailable, withEmergencyCheck, stdSupplySystem, motorCurveDataProvider,
                        motorDimSpecChecks4FindSuitable, gearboxDimSpecChecks4FindSuitable,
                        converterDataProvider, checkMotorConverterCombination,
                        axisDataForMotors, deraterFactoryProvider);
                // Cancellation is checked once per motor, after its search; the thrown
                // OperationCanceledException discards the results gathered so far.
                cancelToken.ThrowIfCancellationRequested();
                if (gearboxesAdjusted != null)
                {
                    if (gearboxesAdjusted.Count > 0)
                    {
                        result.AddRange(gearboxesAdjusted);
                    }
                }

                progressReporter.StepForwardBy(progress);

                // Complete batches are appended before this test, so the result can exceed
                // requiredListSize. A limit of zero or less stops after the first motor that has
                // operational data.
                if (result.Count >= requiredListSize)
                {
                    break;
                }
            }
        }

        return result;
    }

    #endregion

    #region private methods

    /// <summary>
    /// Maps this strategy's parameters onto the base search. The FindSuitable check interfaces are
    /// passed where IMotorDimSpecChecks and IGearboxDimSpecChecks are expected. The values -1 and
    /// null fill two base parameters that this strategy does not supply.
    /// </summary>
    private IReadOnlyList<GearedMotorOrDriveSystemData> FindGearboxesForSingleMotor(
        MotorProductDataWithThermalParameter motorWithThermalParam,
        Dictionary<GearboxTypeAndSizeProperties, List<GearBoxProductData>> groupedGearboxes,
        MotorPortfolioSelectionSettings motorPortfolioSettings,
        GearedDimensioningSpecifications dimensioningSpecifications, ProductFilterSettings motorProductFilters,
        DriveSystemVoltageData driveSystemVoltageData, AllLoadsAtStage loadsOnGearboxOutput,
        IReadOnlyList<MechanicalBrakeProductData> brakeProducts, IHydraCalculator hydraCalculator, bool isMechanicalSystemAvailable,
        bool withEmergencyCheck, StandardSupplySystem stdSupplySystem,
        IMotorCurveDataProvider motorCurveDataProvider, IMotorDimSpecChecks motorDimSpecChecks,
        IGearboxDimSpecChecks gearboxDimSpecChecks,
        IConverterDataProvider converterDataProvider,
        ICheckMotorConverterCombination checkMotorConverterCombination,
        IAxisDataForMotors axisDataForMotors, IDeraterFactoryProvider deraterFactoryProvider)
    {
        return FindGearboxesForSingleMotorOrDriveSystem(motorWithThermalParam, driveSystemVoltageData, -1,
            groupedGearboxes,
            motorPortfolioSettings,
            dimensioningSpecifications, motorProductFilters, loadsOnGearboxOutput,
            brakeProducts, null, hydraCalculator, isMechanicalSystemAvailable, withEmergencyCheck,
            stdSupplySystem,
            motorCurveDataProvider,
            motorDimSpecChecks,
            gearboxDimSpecChecks,
            converterDataProvider,
            checkMotorConverterCombination,
            axisDataForMotors, deraterFactoryProvider);
    }

    /// <summary>
    /// Validates one motor/gearbox pair and returns its geared-motor result, or null when the
    /// gearbox or the combination fails a check.
    /// </summary>
    public override IGearedMotorForRatioOptimization CheckMotorGearboxCombination(
        MotorProductDataWithThermalParameter motorWithThermalParam, GearBoxProductData gearbox,
        IReadOnlyList<GearBoxAdapterProductData> matchingAdapters, MechanicalBrakeProductData relevantBrake,
        GearedMotorDimensioningContext dimensioningContext,
        IHydraCalculator hydraCalculator, IFilterApplication filterApplicator,
        bool isMechanicalSystemAvailable, bool withEmergencyCheck, IMotorCurveDataProvider motorCurveDataProvider,
        IMotorDimSpecChecks motorDimSpecChecks, IGearboxDimSpecChecks gearboxDimSpecChecks,
        IConverterDataProvider converterDataProvider,
        ICheckMotorConverterCombination checkMotorConverterCombination,
        IAxisDataForMotors axisDataForMotors, IDeraterFactoryProvider deraterFactoryProvider,
        bool currentCalculationAllowed, List<CurrentPointInCurrentMap> currentMap)
    {
        // Speed utilization calculations not needed as we do not have multidrive in this strategy.
        var singleMotor = motorWithThermalParam.MotorProductData;
        // Gearbox validation uses the motor's cooling method, the output loads and the
        // thermal-model choice for this pair. On success, gbwr carries the checked gearbox used by
        // every later step.
        if (!GearboxCache.TryGetCheckedValidGearbox(gearboxDimSpecChecks, gearbox, singleMotor.BasicData.CoolingMethod,
                dimensioningContext.LoadsOnGearboxOutput, ThermalModelSwitch.UseThermalModel(motorWithThermalParam, gearbox),
                out var gbwr))
        {
            return null;
        }

        // The filter, load and hydrodynamic checks run before the curve data and the derater are
        // built, so those are computed only for pairs that pass both checks.
        if (!GearedMotorChecks.DoesGearedMotorSurvivePreliminaryChecks(dimensioningContext.Filters, 
                dimensioningContext.LoadsOnGearboxOutput, singleMotor, gbwr,
                hydraCalculator))
        {
            return null;
        }

        // The curve data depend on the gearbox, the supply system, the ambient temperature
        // (converted to double) and the voltage used for operational data and curves.
        var motorCurveData = MotorCurveDataHelper.GetMotorCurveData(motorCurveDataProvider, motorWithThermalParam,
            gearbox,
            dimensioningContext.StdSupplySystem,
            (double)dimensioningContext.PortfolioSelection.AmbientConditions.CommonConditions.AmbientTemperature,
            dimensioningContext.Voltages.VoltageForOperationalDataAndCurves);
        // The derater is selected from the motor, the validated gearbox's product data and the
        // ambient conditions.
        var derater2Use =
            DeraterFactoryHelper.GetDerater2Use(deraterFactoryProvider, motorWithThermalParam, gbwr.ProductData,
                dimensioningContext.PortfolioSelection.AmbientConditions);

        // A new calculator is built for each pair. It receives the caller's
        // currentCalculationAllowed flag and currentMap, an empty speed-utilization calculator and
        // an empty time-curve builder, with null for two further arguments.
        var calculator = new MotorResultsCalculator(
            new MotorEnvironmentalAdjustments(
                new CurveBuilderFactory(),
                derater2Use,
                axisDataForMotors),
            currentCalculationAllowed,
            new EmptySpeedUtilizationCalculator(),
            currentMap,
            null,
            new TimeCurveBuilderEmpty(),
            new MotorEncoderSafetyChecks(),
            null);

        // The rated torque falls back to 0 when the motor has no operational data. The
        // configuration data carries false and nulls, while the mechanical-system and emergency
        // flags are passed through unchanged.
        return GearedMotorChecks.CalculateSingleDirectlyGearedMotorData(dimensioningContext, new GearedMotorChecks.GearedMotorDataAndCurves(gbwr, singleMotor, singleMotor.OperationalData?.RatedTorque.Value ?? 0, null, relevantBrake, (motorCurveData, null, null)),
            new GearedMotorChecks.AuxiliaryInterfaces(new PortfolioSettingsChecks(), motorDimSpecChecks, checkMotorConverterCombination, filterApplicator, calculator, converterDataProvider, axisDataForMotors), new GearedMotorChecks.ConfigurationData(false, null, null, null), false, isMechanicalSystemAvailable, withEmergencyCheck);
    }

    #endregion
}
