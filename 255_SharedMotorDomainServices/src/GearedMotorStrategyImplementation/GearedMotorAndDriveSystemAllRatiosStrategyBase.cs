/*
 * Decides whether one motor paired with one gearbox is a suitable geared motor or drive system for
 * a dimensioning context, and returns the computed data only when every stage accepts the pair.
 * The stages run in order: the gearbox is validated through a cache built in the constructor, then
 * come the preliminary geared-motor checks and an order-number match between motor and gearbox.
 * Next the method builds a derater, environmental adjustments and a speed-utilization calculator,
 * and feeds them into a motor results calculator. That calculator goes to GearedMotorChecks, and
 * its result is kept only if it passes the suitability filter.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.GearedMotorStrategyImplementation
{
    public class GearedMotorAndDriveSystemAllRatiosStrategyBase
    {
        /// <summary>
        /// Created once in the constructor and reused by every call on this instance, so it carries
        /// the gearbox checks, filter and hydra calculator given at construction.
        /// </summary>
        private readonly CheckedGearboxCache _gearboxCache;

        protected readonly IFilterApplication FilterApplicator;
        protected readonly SpeedUtilizationDependencies SpeedUtilDependencies;

        public GearedMotorAndDriveSystemAllRatiosStrategyBase(IGearboxChecks gearboxChecks,
            IFilterApplication filterApplicator, IHydraCalculator hydraCalculator,
            SpeedUtilizationDependencies speedUtilDependencies)
        {
            // The cache keeps the constructor's hydra calculator, while the preliminary checks
            // below use the hydraCalculator argument of each call; the two need not be the same
            // object.
            _gearboxCache = new CheckedGearboxCache(gearboxChecks, filterApplicator, hydraCalculator);
            FilterApplicator = filterApplicator;
            SpeedUtilDependencies = speedUtilDependencies;
        }

        /// <summary>
        /// Returns null as soon as any stage rejects the motor-gearbox pair, and otherwise returns
        /// the stage-output results. A null dimensioningContext is passed on as null loads, filters
        /// and ambient conditions to the early checks.
        /// </summary>
        public GearedMotorOrDriveSystemDataWithLoads? GetSuitableGearedMotorOrDriveSystemProduct(
            GearedMotorDimensioningContext dimensioningContext,
            GearBoxProductData gearBoxProductData,
            MechanicalBrakeProductData? brakeProductData,
            IHydraCalculator hydraCalculator,
            MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
            IConverterDataProvider converterDataProvider,
            ICheckMotorConverterCombination checkMotorConverterCombination,
            IAxisDataForMotors axisDataForMotors,
            bool isMechanicalSystemAvailable,
            bool withEmergencyCheck,
            IMotorCurveDataContent motorCurveDataContent,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
            IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
            bool currentCalculationAllowed,
            List<CurrentPointInCurrentMap>? currentMap)
        {
            // Validates the gearbox against the gearbox dimensioning checks, the motor's cooling
            // method, the output loads and the thermal-model switch for this motor and gearbox;
            // later steps work on the checked gearbox it outputs, not on the raw product data.
            if (!_gearboxCache.TryGetCheckedValidGearbox(
                    gearboxDimSpecChecks4FindSuitable, gearBoxProductData,
                    motorProductDataWithThermalParams.MotorProductData.BasicData.CoolingMethod,
                    dimensioningContext?.LoadsOnGearboxOutput, ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearBoxProductData),
                    out var preCheckedGearBox)) return null;

            // Runs on the checked gearbox from the cache, so it only runs for gearboxes that
            // passed the cached validation.
            if (!GearedMotorChecks.DoesGearedMotorSurvivePreliminaryChecks(
                    dimensioningContext?.Filters, dimensioningContext?.LoadsOnGearboxOutput,
                    motorProductDataWithThermalParams.MotorProductData, preCheckedGearBox, hydraCalculator)) return null;

            // Hard-Coding: For now, only matching combinations of motor and gearbox will be returned
            if (preCheckedGearBox.ProductData.MatchingData.Find(gearBoxMatchingData => OrderNumberOperations.IsMergeable(motorProductDataWithThermalParams.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, gearBoxMatchingData.MatchArtnum)) == null)
                return null;
            // Hard-Coding: For now, only matching combinations of motor and gearbox will be returned //

            var deraterToUse = DeraterFactoryHelper.GetDerater2Use(deraterFactoryProvider,
                motorProductDataWithThermalParams, preCheckedGearBox.ProductData,
                dimensioningContext?.PortfolioSelection?.AmbientConditions);

            // Joins the chosen derater with the motor axis data; a fresh curve builder factory is
            // made on every call.
            var motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(
                new CurveBuilderFactory(), deraterToUse, axisDataForMotors);

            // The empty calculator is the default, so the motor results calculator always receives
            // an instance; it is replaced only when a speed-utilization factory and a portfolio
            // selection are both present.
            ISpeedUtilizationCalculator? speedUtilCalculator = new EmptySpeedUtilizationCalculator();
            if (SpeedUtilDependencies?.SpeedUtilizationFactory != null &&
                dimensioningContext?.PortfolioSelection != null)
            {
                // Cable length and resistance per meter may each be null when the specification or
                // the operational data lacks them.
                var powerCableData = new PowerCableData4SpeedUtilization(
                    dimensioningContext.MotorDimensioningSpecifications?.AssumedOrSelectedMotorCableLength?.Value,
                    motorProductDataWithThermalParams.MotorProductData.OperationalData.DefaultResistancePerMeter?.Value,
                    SpeedUtilDependencies.PowerCableInfoProvider);

                // The calculator is built from the motor solution, motor technology, whether the
                // converter is integrated, the terminal voltage, the motor's maximum speed, the
                // curve data and the cable data.
                speedUtilCalculator = SpeedUtilDependencies.SpeedUtilizationFactory.CreateCalculator(
                    dimensioningContext.PortfolioSelection.MotorSolution,
                    motorProductDataWithThermalParams.MotorProductData.BasicData.MotorTechnology,
                    dimensioningContext.PortfolioSelection.IsConverterIntegrated,
                    dimensioningContext.Voltages.MotorTerminalVoltage,
                    motorProductDataWithThermalParams.MotorProductData.OperationalData.MaxSpeed.Value,
                    motorCurveDataContent,
                    powerCableData);
            }
            
            // currentMap can be null; a time-curve builder that builds nothing and encoder safety
            // checks are always supplied.
            var motorResultsCalculator = new MotorResultsCalculator(
                motorEnvironmentalAdjustments, currentCalculationAllowed, speedUtilCalculator,
                currentMap, null,
                new TimeCurveBuilderEmpty(), new MotorEncoderSafetyChecks());
            
            // Rated torque falls back to 0 when the motor has no operational data; the curve tuple
            // carries only the motor curve content.
            var gearedMotorOrDsResultsAtStageOutput = GearedMotorChecks.CalculateSingleDirectlyGearedMotorData(dimensioningContext,
                new GearedMotorChecks.GearedMotorDataAndCurves(preCheckedGearBox, motorProductDataWithThermalParams.MotorProductData, 
                    motorProductDataWithThermalParams.MotorProductData.OperationalData?.RatedTorque.Value ?? 0, null, 
                    brakeProductData, (motorCurveDataContent, null, null)),
                new GearedMotorChecks.AuxiliaryInterfaces(
                    new PortfolioSettingsChecks(), motorDimSpecChecks4FindSuitable,
                    checkMotorConverterCombination, FilterApplicator, motorResultsCalculator, 
                    converterDataProvider, axisDataForMotors),
                new GearedMotorChecks.ConfigurationData(
                    false, null, null, null),
                false, isMechanicalSystemAvailable, withEmergencyCheck);

            // A null result, or a result without geared-motor data, counts as unsuitable.
            if (gearedMotorOrDsResultsAtStageOutput?.GearedMotorOrDriveSystemData == null) return null;

            // Only the combined OK status of the computed data decides the final acceptance.
            if (FilterApplicator.IsFilterFulfilled_Suitability(gearedMotorOrDsResultsAtStageOutput.GearedMotorOrDriveSystemData.Ok_SumStatus))
                return gearedMotorOrDsResultsAtStageOutput;

            return null;
        }
    }
}
