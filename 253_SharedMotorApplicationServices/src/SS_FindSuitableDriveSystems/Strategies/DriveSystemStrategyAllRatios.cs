/*
 * Collects drive-system candidates by pairing each motor with every gearbox whose matching data
 * accepts that motor's order number. DetermineDriveSystems walks the motors in list order and
 * filters the gearboxes for each one. It hands them to CalculateSuitableDriveSystemsForMotor,
 * which resolves the motor's curve data provider and brake once and then asks the base class for a
 * suitable product per gearbox. Cancellation is checked after each gearbox and after each motor.
 * Progress advances by an equal share of 80 per motor, and the search stops once enough results
 * have been gathered.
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

internal class DriveSystemStrategyAllRatios
    : GearedMotorAndDriveSystemAllRatiosStrategyBase, IDriveSystemDimensionStrategy
{
    #region constructor

    public DriveSystemStrategyAllRatios(IGearboxChecks gearboxChecks, IFilterApplication filterApplicator,
        IHydraCalculator hydraCalculator)
        : base(gearboxChecks, filterApplicator, hydraCalculator, null)
    {
    }

    #endregion

    #region public methods

    /// <summary>
    ///     Calculates all gearbox options with motors directly assembled by Smart
    /// </summary>
    /// <param name="dimensioningSpecifications">parameter stating whether a smallest possible gearbox (100%) or a smaller one shall be dimensioned</param>
    /// <param name="loadsOnGearboxOutput">torque/speed/power at the gearbox outputs</param>
    /// <param name="gearBoxes">gearboxes that are relevant for comparison (matching motor, non-obsolescent, and reaching a certain certificate level)</param>
    /// <param name="hydraCalculator">method to filter out gearboxes with overly high hydrodynamic power and that does calculation of hydrodynamic power needed for displays etc.</param>
    public IReadOnlyList<GearedMotorOrDriveSystemData>
        DetermineDriveSystems(MotorPortfolioSelectionSettings motorPortfolioSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            ProductFilterSettings motorProductFilters,
            AllLoadsAtStage loadsOnGearboxOutput, IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParam,
            DriveSystemVoltageData driveSystemVoltageData,
            IReadOnlyList<GearBoxProductData> gearBoxes,
            IReadOnlyList<MechanicalBrakeProductData> brakeProducts, IHydraCalculator hydraCalculator,
            bool isMechanicalSystemAvailable, bool withEmergencyCheck, StandardSupplySystem stdSupplySystem,
            ProgressReporter progressReporter, CancellationToken cancelToken,
            IMotorCurveDataProvider motorCurveDataProvider, IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors, int requiredListSize)
    {
        var result = new List<GearedMotorOrDriveSystemData>();
        // Each processed motor advances the reporter by an equal share of 80; for example, 4
        // motors give 20 per step. When the loop breaks early, less than 80 is reported in total.
        // With an empty motor list the division yields infinity, but the loop body never runs, so
        // that value is never used.
        var progress = 80d / motorProductsWithThermalParam.Count;
        foreach (var motorWithThermalParams in motorProductsWithThermalParam)
        {
            // A gearbox is relevant when at least one MatchingData entry has a MatchArtnum that is
            // mergeable with the motor's order number; Find returns null when no entry matches,
            // which excludes the gearbox. The filter is recomputed for every motor, so the same
            // gearbox can be evaluated under several motors.
            var relevantGearBoxes = gearBoxes.Where(gb => gb.MatchingData.Find(m => OrderNumberOperations.IsMergeable(motorWithThermalParams.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)) != null).ToList();
            var gearboxesAdjusted = CalculateSuitableDriveSystemsForMotor(dimensioningSpecifications,
                loadsOnGearboxOutput,
                motorPortfolioSettings, motorProductFilters,
                motorWithThermalParams, driveSystemVoltageData, relevantGearBoxes,
                brakeProducts, hydraCalculator, isMechanicalSystemAvailable, withEmergencyCheck, motorCurveDataProvider,
                deraterFactoryProvider, motorDimSpecChecks4FindSuitable, gearboxDimSpecChecks4FindSuitable,
                converterDataProvider, 
                checkMotorConverterCombination,
                axisDataForMotors,
                cancelToken);
            // Cancellation is checked here after each motor as well as inside the per-gearbox
            // loop. The resulting OperationCanceledException propagates, so the partial result
            // list is never returned.
            cancelToken.ThrowIfCancellationRequested();
            if (gearboxesAdjusted != null)
            {
                if (gearboxesAdjusted.Count > 0)
                {
                    result.AddRange(gearboxesAdjusted);
                }
            }
            progressReporter.StepForwardBy(progress);

            // Whole per-motor batches are added before this test, so the list can exceed
            // requiredListSize. With a limit of 5, batches of 3 and 4 give 7 entries and the loop
            // stops. A limit of zero or less stops after the first motor.
            if (result.Count >= requiredListSize)
            {
                break;
            }
        }

        return result;
    }

    #endregion

    #region private methods

    /// <summary>
    /// Evaluates one motor against its pre-filtered gearboxes and returns, in gearbox order, every
    /// combination the base class accepts. An empty list means that no gearbox qualified.
    /// </summary>
    private IReadOnlyList<GearedMotorOrDriveSystemData> CalculateSuitableDriveSystemsForMotor(
        GearedDimensioningSpecifications dimensioningSpecifications, AllLoadsAtStage loadsOnGearboxOutput,
        MotorPortfolioSelectionSettings motorPortfolioSettings, ProductFilterSettings motorProductFilters,
        MotorProductDataWithThermalParameter motorWithThermalParams, DriveSystemVoltageData driveSystemVoltageData,
        IReadOnlyList<GearBoxProductData> relevantGearBoxes, IReadOnlyList<MechanicalBrakeProductData> brakeProductDataSets, IHydraCalculator hydraCalculator,
        bool isMechanicalSystemAvailable, bool withEmergencyCheck,
        IMotorCurveDataProvider motorCurveDataProvider, IDeraterFactoryProvider deraterFactoryProvider,
        IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
        IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
        IConverterDataProvider converterDataProvider,
        ICheckMotorConverterCombination checkMotorConverterCombination,
        IAxisDataForMotors axisDataForMotors,
        CancellationToken cancelToken)
    {
        var result = new List<GearedMotorOrDriveSystemData>();

        // The curve data provider and the brake depend only on the motor, so they are resolved
        // once and reused for every gearbox. The brake is looked up from the motor's order number
        // and short options among the given brake products.
        var selectedMotorCurveDataContent =
            MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(motorCurveDataProvider,
                motorWithThermalParams.MotorProductData);
        var relevantBrake =
            MechanicalBrakesHelper.GetRelevantBrake(motorWithThermalParams.MotorProductData
                .OrderNumberAndShortOptionsMerged.OrderNumber,
                motorWithThermalParams.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions, brakeProductDataSets);
        foreach (var gb in relevantGearBoxes)
        {
            // A fresh dimensioning context with an empty motor/converter combination list is built
            // for each gearbox, so no combination data carries over from one gearbox to the next.
            // The trailing false and null are passed unchanged to the base sizing routine.
            var gearboxForSpecificMotor = GetSuitableGearedMotorOrDriveSystemProduct(
                new GearedMotorDimensioningContext(motorPortfolioSettings, dimensioningSpecifications.GearedSpecificDimSpecs,
                    dimensioningSpecifications.MotorDimSpecs, motorProductFilters, driveSystemVoltageData,
                    loadsOnGearboxOutput, new List<MotorFreqConvCombinationData>()), gb, relevantBrake,
                hydraCalculator,
                motorWithThermalParams, converterDataProvider, checkMotorConverterCombination, axisDataForMotors,
                isMechanicalSystemAvailable, withEmergencyCheck, selectedMotorCurveDataContent,
                deraterFactoryProvider,
                motorDimSpecChecks4FindSuitable, gearboxDimSpecChecks4FindSuitable, false, null);
            cancelToken.ThrowIfCancellationRequested();
            // A null result means the base rejected this motor/gearbox pair; only the
            // GearedMotorOrDriveSystemData of accepted pairs is kept.
            if (gearboxForSpecificMotor != null)
            {
                result.Add(gearboxForSpecificMotor.GearedMotorOrDriveSystemData);
            }
        }

        return result;
    }

    #endregion
}
