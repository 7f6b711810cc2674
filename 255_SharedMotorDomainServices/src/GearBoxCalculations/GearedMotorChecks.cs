/*
 * Decides whether a motor and a gearbox, with or without an adapter between them, may be offered
 * together, and if so builds the geared-motor result from catalog data, the gearbox's own
 * dimensioning results and the motor dimensioning. The two Calculate…GearedMotorData entry points
 * each run a fixed chain: product-matching and order-number checks first, then the motor
 * calculation delegated to AuxiliaryInterfaces.MotorResultsCalculator, then the service-factor and
 * ATEX checks, and finally the collection of braking, brake, current and curve data. Every check
 * goes through the shared FilterApplicator, and a failed filter returns null at once. The
 * candidate travels in GearedMotorDataAndCurves, and whether its adapter is null decides which
 * stage's loads feed the motor calculation. Small helpers read the standard or planetary gearbox
 * results by category, and CombineGearBoxAndAdapterMaxPoints merges gearbox and adapter limits for
 * the adapter case.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainModel.Enums;
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    /// <summary>
    /// Performs the gear-dependent checks.
    /// </summary>
    public static class GearedMotorChecks
    {
        /// <summary>
        /// Screening step that runs before any dimensioning. A motor without operational data is
        /// rejected. A standard-category gearbox must have a ventilation result that fits the
        /// motor's cooling method. The gearbox ratio must map the fastest load speed into the
        /// desired-motor-speed filter range. Returns true only when all three pass, checked in that
        /// order.
        /// </summary>
        public static bool DoesGearedMotorSurvivePreliminaryChecks(ProductFilterSettings motorProductFilters,
            AllLoadsAtStage? loadsOnGearboxOutput, MotorProductData motorProductData, GearBoxWithResults relevantGearBox, IHydraCalculator hydraCalculator)
        {
            // Rejected first, before any gearbox data is read.
            if (!motorProductData.IsOperationalDataAvailable)
            {
                return false;
            }

            // Only standard-category gearboxes are checked against the motor ventilation, and
            // other categories skip this step. The null-forgiving read means a standard gearbox
            // must arrive with its SimogearGearboxResults filled in.
            if (relevantGearBox.GearboxCategory == GearboxCategory.Standard && !hydraCalculator.CoolingMethodFitsMotorVentilation(motorProductData.BasicData.CoolingMethod, relevantGearBox.SimogearGearboxResults!.MotorVentilation))
            {
                return false;
            }

            // Null loads give a null speed. That leaves the ratio filter without bounds, so the
            // candidate passes this step.
            double? maxLoadSpeed = loadsOnGearboxOutput?.GetMaxWorkSpeed();
            if (!DoesGearedMotorFitToRatioRelatedFilters(motorProductFilters, maxLoadSpeed, relevantGearBox.ProductData))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Tests if by variation of the gearbox ratio the filter for the speed range can be fulfilled
        /// </summary>
        /// <param name="motorProductFilters">The <see cref="ProductFilterSettings" />.</param>
        /// <param name="maxLoadSpeed">The maximal factual load speed.</param>
        /// <param name="relevantGearBox">The <see cref="GearBoxProductData"/>.</param>
        /// <returns>
        ///     <c>true</c> if the filter range can be kept for an acceptable&#160;
        ///     ratio; otherwise, <c>false</c>.
        /// </returns>
        public static bool DoesGearedMotorFitToRatioRelatedFilters(ProductFilterSettings? motorProductFilters, double? maxLoadSpeed, GearBoxProductData relevantGearBox)
        {
            ArgumentNullException.ThrowIfNull(relevantGearBox, nameof(relevantGearBox));

            if (motorProductFilters == null)
            {
                throw new ArgumentNullException(nameof(motorProductFilters));
            }

            // Only the first range criterion with this id is used. With no range filter at all, or
            // no such criterion, the ratio stays unbounded.
            RangeFilterCriteria? rangeFilterCriteria = motorProductFilters.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_MotorDesiredSpeed");

            // These defaults accept every non-negative ratio unless both a load speed and the
            // criterion are present.
            double minRequiredRatio = 0;
            double maxRequiredRatio = double.MaxValue;
            if (maxLoadSpeed != null && rangeFilterCriteria != null)
            {
                if (rangeFilterCriteria.MinValue != null)
                {
                    // Dividing the desired motor speed by the fastest load speed gives the ratio
                    // that would produce that motor speed. Example: a desired range of 1400 to
                    // 1500 with a maximum load speed of 50 gives required ratios of 28 to 30.
                    minRequiredRatio = (rangeFilterCriteria.MinValue.Value!.Value) / maxLoadSpeed.Value;
                }

                // Each bound is optional on its own. A criterion with only a maximum leaves the
                // minimum at 0.
                if (rangeFilterCriteria.MaxValue != null)
                {
                    maxRequiredRatio = (rangeFilterCriteria.MaxValue.Value!.Value) / maxLoadSpeed.Value;
                }
            }

            // The bounds are inclusive. Continuing the example, ratios of 28, 29 or 30 pass, while
            // 25 or 31 return false.
            if (Siemens.Sizer.Significance.Compare.Double.IsLower(relevantGearBox.MechanicalData.Ratio, minRequiredRatio) ||
                Siemens.Sizer.Significance.Compare.Double.IsGreater(relevantGearBox.MechanicalData.Ratio, maxRequiredRatio))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     This method calculates all motor data for a dimensioning with a single directly geared motor.
        /// </summary>
        /// <param name="dimensioningContext">The basic user checks.</param>
        /// <param name="motorDataAndCurves">The directly geared motor.</param>
        /// <param name="auxiliaryInterfaces">The required auxiliary interfaces.</param>
        /// <param name="configurationData">The data for the motor configuration</param>
        /// <param name="brakeSuitabilityPerformed">Has the user entered any data that will have an impact on the brake?</param>
        /// <param name="isMechanicalSystemAvailable">Has the user entered any data available concerning the mechanics?</param>
        /// <param name="withEmergencyCheck">Consider emergency breaking check, otherwise normal braking check</param>
        /// <returns>
        ///     Null, if the gear box is not fit to the motor or one of the loads; otherwise, a
        ///     <see cref="GearedMotorOrDriveSystemDataWithLoads" />.
        /// </returns>
        public static GearedMotorOrDriveSystemDataWithLoads? CalculateSingleDirectlyGearedMotorData(GearedMotorDimensioningContext dimensioningContext, GearedMotorDataAndCurves motorDataAndCurves,
            AuxiliaryInterfaces auxiliaryInterfaces, ConfigurationData configurationData, bool brakeSuitabilityPerformed, bool isMechanicalSystemAvailable, bool withEmergencyCheck)
        {
            // These guards cover the four reference inputs before any of them is dereferenced.
            Precondition.IsNotNull(dimensioningContext, nameof(dimensioningContext));
            Precondition.IsNotNull(motorDataAndCurves, nameof(motorDataAndCurves));
            Precondition.IsNotNull(auxiliaryInterfaces, nameof(auxiliaryInterfaces));
            Precondition.IsNotNull(configurationData, nameof(configurationData));

            (bool canMotorAndGearBoxBeCombined, string statusForGearboxOrderNumber) =
                CanMotorAndGearBoxBeCombined(motorDataAndCurves.MotorProductData, motorDataAndCurves.GearBox.ProductData);

            // A configured complete order number replaces the one built from the motor and
            // gearbox, but only when configuration is in use and the string is non-empty. The
            // matching result from the combination check is kept either way, so configuration
            // cannot turn a mismatch into a match.
            if (configurationData.UseConfiguration && !string.IsNullOrEmpty(configurationData.CompletePrimaryOrderNumber))
            {
                statusForGearboxOrderNumber = configurationData.CompletePrimaryOrderNumber;
            }

            // The matching status here is either Ok or Error, never Irrelevant. How strictly an
            // Error is treated is left to the suitability filter and its Normal mode.
            var statusMatchingDataCheck = canMotorAndGearBoxBeCombined ? ValidationResult.Ok : ValidationResult.Error;

            // The matching and article-number filters run before the motor calculation, so
            // rejected combinations never reach it.
            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(statusMatchingDataCheck, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            // The article-number filter sees the order number after any configuration override.
            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_ArticleNumber(statusForGearboxOrderNumber))
            {
                return null;
            }

            // The motor dimensioning runs once for the candidate. Its output feeds every later
            // step: the summed status, the braking-ramp values, the brake data, the currents, the
            // time curves and the complete motor data.
            CalculateMotorOutput motorOutput = CalculateMotorOutput(dimensioningContext, motorDataAndCurves, auxiliaryInterfaces, configurationData);

            // DropProduct rejects the candidate whatever the filters say. Otherwise the summed
            // motor status is filtered like the other checks.
            if (motorOutput.DropProduct || !auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(motorOutput.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            // StatusCheckServiceFactor
            double? serviceFactor = CalculateServiceFactor(motorDataAndCurves.GearBox.ProductData.GeneralData.TypeId,
                motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio, motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueContinuous,
                motorDataAndCurves.GearBox.ProductData.WormEtaData, motorDataAndCurves.MotorProductData.OperationalData.RatedSpeed,
                motorDataAndCurves.MotorProductData.OperationalData.RatedTorque);

            // Without a required service factor, or when the factor cannot be computed, the check
            // stays Irrelevant and does not fail.
            ValidationResult statusServiceFactorCheck = StatusCheckServiceFactor(dimensioningContext.GearedSpecificDimSpecs.ServiceFactor, serviceFactor);
            // The ATEX status only gates the candidate. Unlike statusServiceFactorCheck, it is not
            // passed into the result.
            ValidationResult statusServiceFactorForGearedMotorATEX = StatusCheckServiceFactorSimogearAtex1And21(dimensioningContext.PortfolioSelection.GearboxPortfolio.GearboxCategory,
                dimensioningContext.PortfolioSelection.GearboxPortfolio.Coupling, dimensioningContext.PortfolioSelection.ExplosionProtectionGas,
                dimensioningContext.PortfolioSelection.ExplosionProtectionDust, serviceFactor);
            
            
            // Both service-factor statuses are computed before either filter runs. The general
            // check is filtered first, then the ATEX one.
            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(statusServiceFactorCheck, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(statusServiceFactorForGearedMotorATEX, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            // These four values come from the gearbox's own braking-ramp results, chosen by
            // gearbox category. The motor's braking-ramp values from motorOutput are placed beside
            // them in ElectricalBrakingChecksResult.
            ValidationResult okMotorMaxMechanicalTorqueElectricalBraking = StatusCheckGearTorqueMaxMechanic(motorDataAndCurves.GearBox);
            ValidationResult okMotorMaxMechanicalSpeedElectricalBraking = StatusCheckGearSpeedMax(motorDataAndCurves.GearBox);
            double? motorMaxElectricalTorqueUtilization = CalculateUtilizationOfMaxPossibleTorque(motorDataAndCurves.GearBox);
            var gearboxBrakingLoadPoint = CalculateGearboxBrakingLoadPoint(motorDataAndCurves.GearBox);

            var electricalBrakingchecksResult = new ElectricalBrakingChecksResult(okMotorMaxMechanicalTorqueElectricalBraking,
                okMotorMaxMechanicalSpeedElectricalBraking, motorMaxElectricalTorqueUtilization, gearboxBrakingLoadPoint,
                motorOutput.BrakingRampCheckResult.OkMotorMaxMechanicalTorqueElectricalBraking, motorOutput.BrakingRampCheckResult.OkMotorMaxMechanicalSpeedElectricalBraking,
                motorOutput.BrakingRampCheckResult.OkMotorMaxElectricalTorqueAtSpeed, motorOutput.BrakingRampCheckResult.MotorMaxElectricalTorqueUtilization,
                motorOutput.BrakingRampCheckResult.MotorBrakingLoadPoint);

            // Without a load cycle on the motor side, an Undefined mechanical model is passed, and
            // the max-value load points and the distance go in as null. The motor rated torque is
            // converted from double to SZDouble for this call.
            var mechanicalBrakeDimensioningData = MechanicalBrakeChecks.GetMechanicalBrakeDimensioningData(motorOutput.LoadsOnMotor?.LoadCycleAtStage?.MechanicalModelData ?? new MechanicalModelData(ModelType.Undefined), motorDataAndCurves.GearBox.ProductData.MechanicalData,
                (SZDouble)motorDataAndCurves.MotorRatedTorque, motorDataAndCurves.MotorProductData.OperationalData.StallTorque, motorOutput.MotorInertia, 
                motorDataAndCurves.MechanicalBrakeProductData?.CatalogData, motorOutput.LoadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues?.LoadPoints4MaxValues, motorOutput.LoadsOnMotor?.LoadCycleAtStage?.Distance, 
                brakeSuitabilityPerformed, isMechanicalSystemAvailable, withEmergencyCheck);


            // An empty current set is the default, so the merge below always reads an instance
            // even when the motor calculation returned no currents.
            MotorCurrentsForLoadsWithCourse kvarGesamtCurrentsForLoadsWithCource = new MotorCurrentsForLoadsWithCourse(null, null, new List<double>());
            if (motorOutput.Currents != null)
            {
                kvarGesamtCurrentsForLoadsWithCource = motorOutput.Currents;
            }

            // The electrical braking current is merged into the per-load currents and is also kept
            // separately as the braking current of the result.
            MotorCurrentsForLoads kvarGesamtCurrentsForLoads = new MotorCurrentsForLoads(
                MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(kvarGesamtCurrentsForLoadsWithCource.CurrentsForLoads.CurrentsForLoad,
                kvarGesamtCurrentsForLoadsWithCource.CurrentsForLoads.CurrentForElectricalBraking),
                kvarGesamtCurrentsForLoadsWithCource.CurrentsForLoads.CurrentForElectricalBraking);

            // Time curves are wrapped with the motor's base-type order number only when the motor
            // calculation produced them. Otherwise the result carries null.
            TimeCurveInfos? motorTimeCurves = null;
            if (motorOutput?.MotorTimeCurves != null)
            {
                motorTimeCurves = new TimeCurveInfos(motorDataAndCurves.MotorProductData.DataId.GetBaseTypeOrderNumber(), motorOutput.MotorTimeCurves.LoadTorqueWithMotorInertiaCurve,
                motorOutput.MotorTimeCurves.LoadTorqueWithoutMotorInertiaCurve, motorOutput.MotorTimeCurves.LoadPowerWithMotorInertiaCurve,
                motorOutput.MotorTimeCurves.LoadPowerWithoutMotorInertiaCurve, motorOutput.MotorTimeCurves.MotorSpeedCurve);
            }

            // Bundles the motor-side outcome. The alternative continuous curve is passed on, while
            // the alternative-curve value and the last argument are null on this path.
            var dimensioningResults = new MotorCompleteDimensioningData(
                motorDataAndCurves.MotorProductData,
                motorOutput!.AdjustedData,
                motorOutput.DimensioningResults,
                motorOutput.DimensioningStatus,
                motorOutput.LoadEnvelopeCurve,
                motorOutput.LoadsOnMotor?.LoadCharacteristics,
                motorOutput.SumOfInternalInertia,
                motorOutput.MotorInertia,
                motorOutput.MaxSpeedFromOptions,
                motorOutput.MaxTorqueFromOptions,
                motorOutput.RequiredOutputFrequency,
                motorOutput.MinimumOutputFrequency,
                motorOutput.MinConstantFrequency,
                null,
                motorOutput.AlternativeContinuousCurve,
                electricalBrakingchecksResult,
                kvarGesamtCurrentsForLoads,
                mechanicalBrakeDimensioningData,
                motorTimeCurves,
                null);
                
            ConverterSeriesInfo? converterSeriesInfo = null;
            if (!dimensioningContext.Voltages.VoltageDataIsForDriveSystem)
            {
                // For drive systems, the converter series info is null by definition.
                converterSeriesInfo = dimensioningContext.Voltages.AssumedOrSelectedFreqConvSeriesInfo;
            }

            // Manufacturer info is looked up by the motor series id.
            ManufacturerInfo motorSeriesManufacturerInfo = auxiliaryInterfaces.AxisDataForMotors.GetMotorSeriesManufacturerInfo(motorDataAndCurves.MotorProductData.BasicData.SeriesId);
            
            // When SimogearGearboxResults is absent, the status and results are passed as null and
            // the ventilation falls back to OtherCooling.
            GearBox? gearBox = new GearBox(motorDataAndCurves.GearBox.ProductData,
                motorDataAndCurves.GearBox.SimogearGearboxResults?.DimensioningStatus,
                motorDataAndCurves.GearBox.SimogearGearboxResults?.DimensioningResults, 
                motorDataAndCurves.GearBox.SimogearGearboxResults?.MotorVentilation ?? HydraMotorVentilation.OtherCooling);
            
            // The factory receives the general service-factor status and the matching status,
            // together with the category and both the standard and planetary gearbox results.
            var gearedMotorData = GearedMotorDataFactory.BuildGearedMotorData(gearBox, statusForGearboxOrderNumber, serviceFactor, dimensioningResults, statusMatchingDataCheck, statusServiceFactorCheck,
                motorDataAndCurves.GearBox.GearboxCategory, motorDataAndCurves.GearBox.SimogearGearboxResults,
                motorDataAndCurves.GearBox.PlanetaryGearboxResults, converterSeriesInfo, motorSeriesManufacturerInfo);

            // The motor-side loads travel with the result, so callers can use the same loads the
            // motor was dimensioned against.
            return new GearedMotorOrDriveSystemDataWithLoads(gearedMotorData, motorOutput.LoadsOnMotor);
        }

        /// <summary>
        /// Calculate single adapter geared motor data.
        /// </summary>
        /// <param name="dimensioningContext">The basic user checks.</param>
        /// <param name="motorDataAndCurves">The adapter geared motor motor data and curves</param>
        /// <param name="auxiliaryInterfaces">The required auxiliary interfaces.</param>
        /// <param name="configurationData">The data for the motor configuration</param>
        /// <param name="brakeSuitabilityPerformed">Has the user entered any data that will have an impact on the brake?</param>
        /// <param name="isMechanicalSystemAvailable">Has the user entered any data available concerning the mechanics?</param>
        /// <param name="withEmergencyCheck">Consider emergency breaking check, otherwise normal braking check</param>
        /// <returns>The calculated adapter and gear box information</returns>
        public static AdapterGearedMotorDataWithLoads? CalculateSingleAdapterGearedMotorData(GearedMotorDimensioningContext dimensioningContext, GearedMotorDataAndCurves motorDataAndCurves,
            AuxiliaryInterfaces auxiliaryInterfaces, ConfigurationData configurationData, bool brakeSuitabilityPerformed, bool isMechanicalSystemAvailable, bool withEmergencyCheck)
        {
            Precondition.IsNotNull(dimensioningContext, nameof(dimensioningContext));
            Precondition.IsNotNull(motorDataAndCurves, nameof(motorDataAndCurves));
            Precondition.IsNotNull(auxiliaryInterfaces, nameof(auxiliaryInterfaces));
            Precondition.IsNotNull(configurationData, nameof(configurationData));

            // This path copies the converter series info straight from the voltages into its
            // result. Drive-system voltage data is therefore refused up front with an
            // ArgumentException.
            if (dimensioningContext.Voltages.VoltageDataIsForDriveSystem)
            {
                throw new ArgumentException("Voltages must not contain data for drive system");
            }

            // The displayed motor order number is the catalog order number merged with its split
            // short options. Any extension texts are appended after a single space.
            var orderNumberMotorMerged = new OrderNumberOperations(motorDataAndCurves.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber!, OrderNumberOperations.SplitShortOptions(motorDataAndCurves.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions));
            string statusForMotorOrderNumber = orderNumberMotorMerged.GetOrderNumberWithShortOptionsAsString();
            if (!string.IsNullOrEmpty(motorDataAndCurves.MotorProductData.OrderNumberAndShortOptionsMerged.ExtensionTexts))
            {
                statusForMotorOrderNumber += " " + motorDataAndCurves.MotorProductData.OrderNumberAndShortOptionsMerged.ExtensionTexts;
            }

            // The adapter must list at least one motor article number that can merge with the
            // motor's order number. The check runs before the configuration override, so the
            // override never changes the matching result.
            ValidationResult okMotorAdapterMatching = StatusCheckAdapterFitsMotor(motorDataAndCurves.GearboxAdapter!, motorDataAndCurves.MotorProductData);

            // Only the displayed motor order number is overridden. The article-number filter below
            // checks the motor's catalog order number with extension texts.
            if (configurationData.UseConfiguration && !string.IsNullOrEmpty(configurationData.CompletePrimaryOrderNumber))
            {
                statusForMotorOrderNumber = configurationData.CompletePrimaryOrderNumber;
            }

            // The three gates run in order, adapter-to-motor, then gearbox-to-adapter, then the
            // article number. Each one returns null before the motor calculation starts.
            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(okMotorAdapterMatching, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            // Gearbox and adapter order numbers are merged with their own short options and are
            // used only as display strings in the result.
            OrderNumberOperations orderNumberGearMerged = new OrderNumberOperations(motorDataAndCurves.GearBox.ProductData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(motorDataAndCurves.GearBox.ProductData.GeneralData.ShortOptions));
            OrderNumberOperations orderNumberGearAdapterMerged = new OrderNumberOperations(motorDataAndCurves.GearboxAdapter!.ProductData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(motorDataAndCurves.GearboxAdapter.ProductData.GeneralData.ShortOptions));

            // The gearbox fits when its catalog order number can merge with the adapter's order
            // number.
            var okGearboxAdapterMatching = StatusCheckGearboxFitsAdapter(motorDataAndCurves.GearBox, motorDataAndCurves.GearboxAdapter);
            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(okGearboxAdapterMatching, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }
            

            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_ArticleNumber(OrderNumberOperations.GetCompleteOrderNumberWithExtensionTexts(motorDataAndCurves.MotorProductData.OrderNumberAndShortOptionsMerged)))
            {
                return null;
            }

            // With an adapter present, CalculateMotorOutput dimensions the motor against the loads
            // on the adapter input rather than the gearbox input.
            CalculateMotorOutput motorOutput = CalculateMotorOutput(dimensioningContext, motorDataAndCurves, auxiliaryInterfaces, configurationData);

            if (motorOutput.DropProduct || !auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(motorOutput.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            // StatusCheckServiceFactor
            double? serviceFactor = CalculateServiceFactor(motorDataAndCurves.GearBox.ProductData.GeneralData.TypeId,
                motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio, motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueContinuous,
                motorDataAndCurves.GearBox.ProductData.WormEtaData, motorDataAndCurves.MotorProductData.OperationalData.RatedSpeed,
                motorDataAndCurves.MotorProductData.OperationalData.RatedTorque);

            // The same service-factor pair as in the direct path, computed from the catalog rated
            // speed and torque of the motor. Again, only the general status is stored in the
            // result, and the ATEX status only gates.
            ValidationResult statusServiceFactorCheck = StatusCheckServiceFactor(dimensioningContext.GearedSpecificDimSpecs.ServiceFactor, serviceFactor);
            ValidationResult statusServiceFactorForGearedMotorATEX = StatusCheckServiceFactorSimogearAtex1And21(dimensioningContext.PortfolioSelection.GearboxPortfolio.GearboxCategory,
                dimensioningContext.PortfolioSelection.GearboxPortfolio.Coupling, dimensioningContext.PortfolioSelection.ExplosionProtectionGas,
                dimensioningContext.PortfolioSelection.ExplosionProtectionDust, serviceFactor);


            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(statusServiceFactorCheck, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            if (!auxiliaryInterfaces.FilterApplicator.IsFilterFulfilled_Suitability(statusServiceFactorForGearedMotorATEX, SuitabilityFilterApplicationMode.Normal))
            {
                return null;
            }

            // Braking values are read from the gearbox's own results by category and combined with
            // the motor's ramp results from motorOutput.
            ValidationResult okMotorMaxMechanicalTorqueElectricalBraking = StatusCheckGearTorqueMaxMechanic(motorDataAndCurves.GearBox);
            ValidationResult okMotorMaxMechanicalSpeedElectricalBraking = StatusCheckGearSpeedMax(motorDataAndCurves.GearBox);
            double? motorMaxElectricalTorqueUtilization = CalculateUtilizationOfMaxPossibleTorque(motorDataAndCurves.GearBox);
            var gearboxBrakingLoadPoint = CalculateGearboxBrakingLoadPoint(motorDataAndCurves.GearBox);
            ElectricalBrakingChecksResult electricalBrakingchecksResult = new ElectricalBrakingChecksResult(okMotorMaxMechanicalTorqueElectricalBraking, okMotorMaxMechanicalSpeedElectricalBraking,
                motorMaxElectricalTorqueUtilization, gearboxBrakingLoadPoint, motorOutput.BrakingRampCheckResult.OkMotorMaxMechanicalTorqueElectricalBraking, 
                motorOutput.BrakingRampCheckResult.OkMotorMaxMechanicalSpeedElectricalBraking,
                motorOutput.BrakingRampCheckResult.OkMotorMaxElectricalTorqueAtSpeed, motorOutput.BrakingRampCheckResult.MotorMaxElectricalTorqueUtilization,
                motorOutput.BrakingRampCheckResult.MotorBrakingLoadPoint);

            var mechanicalBrakeDimensioningData = MechanicalBrakeChecks.GetMechanicalBrakeDimensioningData(motorOutput.LoadsOnMotor?.LoadCycleAtStage?.MechanicalModelData ?? new MechanicalModelData(ModelType.Undefined),
                motorDataAndCurves.GearBox.ProductData.MechanicalData, (SZDouble)motorDataAndCurves.MotorRatedTorque, motorDataAndCurves.MotorProductData.OperationalData.StallTorque, 
                motorOutput.MotorInertia, motorDataAndCurves.MechanicalBrakeProductData?.CatalogData, motorOutput.LoadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues?.LoadPoints4MaxValues, 
                motorOutput.LoadsOnMotor?.LoadCycleAtStage?.Distance, brakeSuitabilityPerformed, isMechanicalSystemAvailable, withEmergencyCheck);

            TimeCurveInfos? motorTimeCurves = null;
            if (motorOutput?.MotorTimeCurves != null)
            {
                motorTimeCurves = new TimeCurveInfos(motorDataAndCurves.MotorProductData.DataId.GetBaseTypeOrderNumber(), motorOutput.MotorTimeCurves.LoadTorqueWithMotorInertiaCurve,
                motorOutput.MotorTimeCurves.LoadTorqueWithoutMotorInertiaCurve, motorOutput.MotorTimeCurves.LoadPowerWithMotorInertiaCurve,
                motorOutput.MotorTimeCurves.LoadPowerWithoutMotorInertiaCurve, motorOutput.MotorTimeCurves.MotorSpeedCurve);
            }

            // The complete motor data is assembled from named locals. The currents are taken as
            // CurrentsForLoads directly, with no braking current merged in, and are null when the
            // motor calculation returned none.
            MotorProductData motorProductData = motorDataAndCurves.MotorProductData;
            MotorDataAdjusted adjustedData = motorOutput!.AdjustedData!;
            RotaryMotorDimensioningResults dimensioningResults = motorOutput.DimensioningResults!;
            MotorDimensioningStatus dimensioningStatus = motorOutput.DimensioningStatus!;
            List<CurvePoint2D> loadEnvelopeCurve = motorOutput.LoadEnvelopeCurve!;
            ILoadCharacteristics? loadCharacteristics = motorOutput.LoadsOnMotor?.LoadCharacteristics;
            SZDouble sumOfInternalInertia = motorOutput.SumOfInternalInertia!;
            SZDouble motorInertia = motorOutput.MotorInertia!;
            SZDouble? maxSpeedFromOption = motorOutput.MaxSpeedFromOptions;
            SZDouble? maxTorqueFromOption = motorOutput.MaxTorqueFromOptions;
            double? requiredOutputFrequency = motorOutput.RequiredOutputFrequency;
            double? minimumOutputFrequency = motorOutput.MinimumOutputFrequency;
            double? fspMin = motorOutput.MinConstantFrequency;
            // No alternative-curve value exists on this path, only the alternative continuous
            // curve from the motor output.
            double? alternativeCurveFromOptions = null;
            ICurve2DAccessor? alternativeContinuousCurveFromOptions = motorOutput.AlternativeContinuousCurve;
            MotorCurrentsForLoads? currents = motorOutput.Currents?.CurrentsForLoads;
            var motorCompleteDimensioningData = new MotorCompleteDimensioningData(motorProductData, adjustedData, dimensioningResults, dimensioningStatus, loadEnvelopeCurve,
                loadCharacteristics, sumOfInternalInertia, motorInertia, maxSpeedFromOption, maxTorqueFromOption, requiredOutputFrequency, minimumOutputFrequency, fspMin,
                alternativeCurveFromOptions, alternativeContinuousCurveFromOptions, electricalBrakingchecksResult, currents, mechanicalBrakeDimensioningData, motorTimeCurves, null);

            // The three status groups are read from the standard or planetary results by category
            // and bundled into the gearbox dimensioning status.
            GearboxDimensioningStatusDimSpecs dimSpecs = StatusCheckGearboxDimensioningStatusDimSpecs(motorDataAndCurves.GearBox);
            GearBoxDimensioningStatusPortfolioSettings dimPortfolioSettings = StatusCheckGearBoxDimensioningStatusPortfolioSettings(motorDataAndCurves.GearBox);
            MotorOrGearboxDimensioningStatusEnvironment availabilityEnvironment = StatusCheckGearboxDimensioningStatusEnvironment(motorDataAndCurves.GearBox);
            var dimSpecsAndPortfolio = new GearboxDimSpecsAndPortfolioStatus(dimSpecs, dimPortfolioSettings, availabilityEnvironment);
            GearBoxProductData gearBoxData = motorDataAndCurves.GearBox.ProductData;
            GearBoxAdapterProductData gearboxAdapterData = motorDataAndCurves.GearboxAdapter!.ProductData;
            // When SimogearGearboxResults is absent this is null, and the combined peak torque
            // then comes from the adapter side alone.
            GearBoxDimensioningDetailResults? loadPointsOfSimogear = motorDataAndCurves.GearBox.SimogearGearboxResults?.DimensioningDetailResults;
            GearBoxAdapterDimensioningResults adapterResult = motorDataAndCurves.GearboxAdapter.DimensioningResults;

            // Combine result but do not use minimum of factual gear results, because in fact der calculation of fact speed is not fit to factual adapter installation situation
            var gearBoxAndAdapterCombinedDetailsResults = CombineGearBoxAndAdapterMaxPoints(gearBoxData,
                gearboxAdapterData,
                loadPointsOfSimogear,
                adapterResult, motorDataAndCurves.GearboxAdapter.Consequences4GearBox?.SpeedLimit,
                dimensioningContext.LoadsOnGearboxOutput,
                motorDataAndCurves.GearboxAdapter.LoadsOnAdapterInput);

            #region Calculate gearbox characteristic according to nominal motor data

            // Output speed corresponding to motor max speed characteristics turn 
            double maxOutputSpeed = GearboxCalculator.CalculateOutputSpeed(motorDataAndCurves.MotorProductData.OperationalData.MaxSpeed!.Value, motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio);
            // Output speed for named factual Input Output which should be the same.
            double outputSpeedMin = GearboxCalculator.CalculateOutputSpeed(motorDataAndCurves.GearBox.ProductData.MechanicalData.InputSpeedMax!.Value, 
                motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio);

            // Nominal thermal output torque uses the adjusted maximum torque with the adapter's
            // eta, and the nominal peak uses the stall torque. The peak value is passed on as
            // nullable.
            double? outputTorqueAdapterThermal = GearboxCalculator.CalculateM2(gearBoxData, motorDataAndCurves.MotorProductData.OperationalData.RatedSpeed!.Value, motorOutput.AdjustedData!.MaxTorque?.Value, motorDataAndCurves.GearboxAdapter.ProductData.MechanicalData.Eta!.Value);
            double? outputTorqueAdapterPeak = GearboxCalculator.CalculateM20(gearBoxData, motorDataAndCurves.MotorProductData.OperationalData.StallTorque?.Value);

            // A missing thermal value counts as unlimited, so the continuous rating wins. Example:
            // thermal 850 with continuous 1000 gives 850, and a null thermal value gives 1000.
            double outputTorqueFullEmergency = Math.Min(outputTorqueAdapterThermal ?? double.MaxValue,
                motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueContinuous.Value);

            #endregion

            #region Calculate gearbox characteristic according adjusted motor data of station

            // The adjusted thermal torque uses the catalog rated speed and torque with the
            // adapter's eta. The adjusted peak uses the station-adjusted rated speed and derated
            // torque with eta 1, and each missing adjusted value becomes 0.
            double? outputTorqueSimogearAdjustedThermal = GearboxCalculator.CalculateM2(motorDataAndCurves.GearBox.ProductData, motorDataAndCurves.MotorProductData.OperationalData.RatedSpeed!.Value,
                motorDataAndCurves.MotorProductData.OperationalData.RatedTorque!.Value, motorDataAndCurves.GearboxAdapter.ProductData.MechanicalData.Eta!.Value);
            double? outputTorqueSimogearAdjustedPeak = GearboxCalculator.CalculateM2(motorDataAndCurves.GearBox.ProductData,
                motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted ?? 0, motorCompleteDimensioningData?.AdjustedData?.RatedTorqueFromCatalogDerated, 1);

            // This output speed comes from the adjusted rated speed. In the result it is capped by
            // outputSpeedMin.
            double outputSpeedSimogearAdjusted = GearboxCalculator.CalculateOutputSpeed(motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted ?? 0, motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio);

            GearboxType gearboxType = motorDataAndCurves.GearBox.ProductData.GeneralData.TypeId;
            double ratio = motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio;
            SZDouble m2Rated = motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueContinuous;
            GearBoxWormEtaData wormEtaData = motorDataAndCurves.GearBox.ProductData.WormEtaData;
            // Repeats the service-factor calculation with the adjusted rated speed and derated
            // torque, each 0 when adjusted data is missing. The result is stored next to the
            // catalog-based service factor.
            double? adjustedServiceFactor = CalculateServiceFactor(gearboxType, ratio, m2Rated, wormEtaData, new SZDouble(motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted ?? 0),
                new SZDouble(motorCompleteDimensioningData?.AdjustedData?.RatedTorqueFromCatalogDerated ?? 0));

            #endregion
            ManufacturerInfo motorSeriesManufacturerInfo = auxiliaryInterfaces.AxisDataForMotors.GetMotorSeriesManufacturerInfo(motorDataAndCurves.MotorProductData.BasicData.SeriesId);
            // The gearbox series id is cast to int for the manufacturer lookup.
            ManufacturerInfo gearboxSeriesManufacturerInfo = auxiliaryInterfaces.AxisDataForMotors.GetGearboxSeriesManufacturerInfo((int)motorDataAndCurves.GearBox.ProductData.GeneralData.SeriesId);


            // GearBoxData receives both nominal and adjusted figures. The rated output speed is
            // the catalog rated speed divided by the ratio, so 1450 with ratio 20 gives 72.5. The
            // maximum output speeds are the smaller of the gearbox-limited and the motor- or
            // adjustment-limited values. A missing thermal or adjusted peak torque becomes 0.
            return new AdapterGearedMotorDataWithLoads(
                new AdapterGearedMotorData(motorDataAndCurves.MotorProductData.DataId.MotorBaseTypeId,
                    statusForMotorOrderNumber,
                    orderNumberGearMerged.GetOrderNumberWithShortOptionsAsString(),
                    orderNumberGearAdapterMerged.GetOrderNumberWithShortOptionsAsString(),
                    okMotorAdapterMatching,
                    okGearboxAdapterMatching,
                    statusServiceFactorCheck,
                    motorCompleteDimensioningData,
                    new GearBoxData(motorDataAndCurves.GearBox.ProductData.GeneralData.Id, motorDataAndCurves.GearBox.ProductData.GeneralData.OrderNumber,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.TypeId,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.Type, motorDataAndCurves.GearBox.ProductData.GeneralData.TypeShort,
                        motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio,

                        outputTorqueSimogearAdjustedThermal ?? 0,
                        serviceFactor,

                        motorDataAndCurves.MotorProductData.OperationalData.RatedSpeed!.Value / motorDataAndCurves.GearBox.ProductData.MechanicalData.Ratio,
                        Math.Min(outputSpeedMin, maxOutputSpeed),

                        motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueContinuous,
                        motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueEmergencyStop,
                        outputTorqueAdapterPeak,
                        motorDataAndCurves.GearBox.ProductData.MechanicalData.OutputTorqueMax!.Value,
                        outputTorqueFullEmergency,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.SizeIndex,
                        motorDataAndCurves.GearBox.ProductData.MechanicalData.InputSpeedMax,
                        motorDataAndCurves.GearBox.ProductData.MechanicalData.Stages,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.ShaftLength?.Value,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.ShaftDiameter?.Value,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.OutputType,
                        motorDataAndCurves.GearBox.ProductData.MechanicalData.InputSpeedMaxThermalTimeConstant,
                        outputTorqueSimogearAdjustedPeak ?? 0, 
                        Math.Min(outputSpeedMin, outputSpeedSimogearAdjusted),
                        adjustedServiceFactor,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.MaxAltitude,
                        motorDataAndCurves.GearBox.ProductData.GeneralData.MaxTemperature
                    ),
                    new GearBoxDimensioningStatus(motorDataAndCurves.GearBox.SimogearGearboxResults?.DimensioningStatus, dimSpecsAndPortfolio),
                    motorDataAndCurves.GearBox.SimogearGearboxResults?.DimensioningResults,
                    motorDataAndCurves.GearboxAdapter.ProductData,
                    motorDataAndCurves.GearboxAdapter.DimensioningStatus,
                    gearBoxAndAdapterCombinedDetailsResults,
                    dimensioningContext.Voltages.AssumedOrSelectedFreqConvSeriesInfo,
                    motorSeriesManufacturerInfo,
                    gearboxSeriesManufacturerInfo), motorOutput.LoadsOnMotor);
        }

        /// <summary>
        /// Any category other than Standard reads the planetary results, so those must be present
        /// for such gearboxes. The same category switch is used by each helper down to
        /// StatusCheckGearTorqueMaxMechanic.
        /// </summary>
        private static GearBoxDimensioningStatusPortfolioSettings StatusCheckGearBoxDimensioningStatusPortfolioSettings(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.DimensioningStatusPortfolioSettings
                : gearBox.PlanetaryGearboxResults!.DimensioningStatusPortfolioSettings;
        }

        private static GearboxDimensioningStatusDimSpecs StatusCheckGearboxDimensioningStatusDimSpecs(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.DimensioningStatusDimSpecs
                : gearBox.PlanetaryGearboxResults!.DimensioningStatusDimSpecs;
        }

        private static MotorOrGearboxDimensioningStatusEnvironment StatusCheckGearboxDimensioningStatusEnvironment(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.DimensioningStatusEnvironment
                : gearBox.PlanetaryGearboxResults!.DimensioningStatusEnvironment;
        }

        /// <summary>
        /// The braking values sit under BrakingRampCheckResults on standard results and under
        /// BrakingRampCheckResult on planetary results.
        /// </summary>
        private static CurvePoint2D? CalculateGearboxBrakingLoadPoint(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.BrakingRampCheckResults.GearboxBrakingLoadPoint
                : gearBox.PlanetaryGearboxResults!.BrakingRampCheckResult.GearboxBrakingLoadPoint;
        }

        private static double? CalculateUtilizationOfMaxPossibleTorque(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.BrakingRampCheckResults.UtilizationOfMaxPossibleTorque
                : gearBox.PlanetaryGearboxResults!.BrakingRampCheckResult.UtilizationOfMaxPossibleTorque;
        }

        private static ValidationResult StatusCheckGearSpeedMax(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.BrakingRampCheckResults.OkGearSpeedMax
                : gearBox.PlanetaryGearboxResults!.BrakingRampCheckResult.OkGearSpeedMax;
        }

        /// <summary>
        /// The emergency-off torque check is reported as the gearbox's mechanical torque status for
        /// electrical braking.
        /// </summary>
        private static ValidationResult StatusCheckGearTorqueMaxMechanic(GearBoxWithResults gearBox)
        {
            return gearBox.GearboxCategory == GearboxCategory.Standard
                ? gearBox.SimogearGearboxResults!.BrakingRampCheckResults.OkGearTorqueMaxEmergencyOff
                : gearBox.PlanetaryGearboxResults!.BrakingRampCheckResult.OkGearTorqueMaxEmergencyOff;
        }
        
        /// <summary>
        /// Returns Error only when the computed factor is below the required one. Example: with 1.4
        /// required, a computed 1.2 gives Error, while 1.4 or 1.5 gives Ok.
        /// </summary>
        private static ValidationResult StatusCheckServiceFactor(SZDouble? requiredServiceFactor, double? serviceFactor)
        {
            var checkResult = ValidationResult.Irrelevant;
            if (requiredServiceFactor != null && serviceFactor != null)
            {
                checkResult = Siemens.Sizer.Significance.Compare.Double.IsLower(serviceFactor.Value, requiredServiceFactor.Value)
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
            }

            return checkResult;
        }
        
        /// <summary>
        /// Applies only to Simogear gearboxes with direct motor installation under ATEX gas zone 1
        /// or dust zone 21. There the service factor must be strictly greater than 1, so a value of
        /// exactly 1 fails. Any other combination stays Irrelevant.
        /// </summary>
        public static ValidationResult StatusCheckServiceFactorSimogearAtex1And21(GearboxCategory gearboxCategory, GearboxCoupling gearboxCoupling,
            ExplosionProtectionGasPortfolio explosionProtectionGas, ExplosionProtectionDustPortfolio explosionProtectionDust, double? serviceFactor)
        {
            // Stays Irrelevant for adapter-coupled or non-standard gearboxes, for other protection
            // zones, and when no service factor could be computed.
            var checkResult = ValidationResult.Irrelevant;

            // if simogear geared motor with direct motor installation and atex1 or atex21 then serviceFactor must be greater than 1
            if (gearboxCategory == GearboxCategory.Standard && gearboxCoupling == GearboxCoupling.Direct)
            {
                if (explosionProtectionDust == ExplosionProtectionDustPortfolio.Ex_tb_Zone21 || explosionProtectionGas == ExplosionProtectionGasPortfolio.Ex_db_Zone1)
                {
                    if (serviceFactor != null)
                    {
                        // Example: a service factor of 0.9 gives Error, and 1.2 gives Ok.
                        checkResult = Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(serviceFactor.Value, 1)
                            ? ValidationResult.Error
                            : ValidationResult.Ok;
                    }
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Builds the full motor-calculation input from the candidate, the context and the
        /// configuration, and hands it to the injected calculator. Both calculation paths call this
        /// exactly once per candidate.
        /// </summary>
        private static CalculateMotorOutput CalculateMotorOutput(
            GearedMotorDimensioningContext dimensioningContext,
            GearedMotorDataAndCurves motorDataAndCurves,
            AuxiliaryInterfaces auxiliaryInterfaces,
            ConfigurationData configurationData
            )
        {
            AllLoadsAtStage? loadsOnMotor;
            // With an adapter, the motor is dimensioned against the adapter input loads, and
            // otherwise against the gearbox input loads. Either may be null.
            if (motorDataAndCurves.GearboxAdapter != null)
            {
                loadsOnMotor = motorDataAndCurves.GearboxAdapter.LoadsOnAdapterInput;
            }
            else
            {
                loadsOnMotor = motorDataAndCurves.GearBox.LoadsOnGearboxInput;
            }

            // Gearbox product data and the mechanical brake go in alongside the motor data and
            // curves. The configuration consequences, the UseConfiguration flag and the
            // combination constraints are forwarded unchanged.
            var motorInput = new CalculateMotorInput(motorDataAndCurves.MotorProductData, motorDataAndCurves.MotorCurveDataContent, motorDataAndCurves.AlternativeMotorProductData, 
                motorDataAndCurves.AlternativeMotorCurveDataContent, motorDataAndCurves.MotorCurveDataContentWithStf, motorDataAndCurves.GearBox.ProductData, auxiliaryInterfaces.FilterApplicator, 
                auxiliaryInterfaces.PortfolioSelectionChecker, dimensioningContext.PortfolioSelection, auxiliaryInterfaces.MotorDimSpecChecks,
                dimensioningContext.MotorDimensioningSpecifications, configurationData.MotorConfigurationConsequences, configurationData.UseConfiguration, loadsOnMotor, dimensioningContext.Voltages,
                dimensioningContext.Combinations, configurationData.ConfigCombinationConstraints, auxiliaryInterfaces.ConverterDataProvider,
                auxiliaryInterfaces.CheckMotorConverterCombination, auxiliaryInterfaces.AxisDataForMotors, motorDataAndCurves.MechanicalBrakeProductData, null);
            return auxiliaryInterfaces.MotorResultsCalculator.CalculateMotorResults(motorInput);
        }

        /// <summary>
        /// An adapter with no matching entries fails. One mergeable entry is enough for Ok.
        /// </summary>
        private static ValidationResult StatusCheckAdapterFitsMotor(GearboxAdapterWithResults gearboxAdapter, MotorProductData motorProductData)
        {
            var resultingStatus = ValidationResult.Ok;
            if (!gearboxAdapter.ProductData.MatchingData.Any(adapterMatchingData => OrderNumberOperations.IsMergeable(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, adapterMatchingData.MatchArtnumMotor)))
            {
                resultingStatus = ValidationResult.Error;
            }
            
            return resultingStatus;
        }

        /// <summary>
        /// Compares the two catalog order numbers directly rather than going through matching
        /// entries.
        /// </summary>
        private static ValidationResult StatusCheckGearboxFitsAdapter(GearBoxWithResults gearBox, GearboxAdapterWithResults gearboxAdapter)
        {
            ValidationResult resultingStatus = ValidationResult.Ok;
            if (!OrderNumberOperations.IsMergeable(gearBox.ProductData.GeneralData.OrderNumber, gearboxAdapter.ProductData.GeneralData.OrderNumber))
            {
                resultingStatus = ValidationResult.Error;
            }

            return resultingStatus;
        }

        /// <summary>
        ///     Calculates additional details and checks the combination.
        /// </summary>
        /// <param name="gearboxProductData">The gearBox.</param>
        /// <param name="adapterProductData">The adapter.</param>
        /// <param name="gearboxDetailsResults">The gear box details results including peak point.</param>
        /// <param name="adapterResults">The adapter results.</param>
        /// <param name="speedLimitAdapter">Speed limit of correct speed limit sub-variant for the adapter.</param>
        /// <param name="loadsOnGearboxOutput">The loads on gearbox output</param>
        /// <param name="loadsOnAdapterInput">The loads on adapter input</param>
        /// <returns>The performed detail comparisons.</returns>
        public static GearBoxAndAdapterCombinedDetailsResults CombineGearBoxAndAdapterMaxPoints(GearBoxProductData gearboxProductData, GearBoxAdapterProductData adapterProductData,
            GearBoxDimensioningDetailResults? gearboxDetailsResults, GearBoxAdapterDimensioningResults? adapterResults, SZDouble? speedLimitAdapter, AllLoadsAtStage? loadsOnGearboxOutput, AllLoadsAtStage? loadsOnAdapterInput)
        {

            // Adapter limits are brought to the gearbox side using the ratio iSimogear and
            // compared with the gearbox's own limits, and the stricter value is kept in each case.
            double iSimogear = gearboxProductData.MechanicalData.Ratio;

            //Eta of combined system is simply calculated by multiplying both.
            double gearEta = gearboxProductData.MechanicalData.Eta!.Value;
            double adapterEta = adapterProductData.MechanicalData.Eta!.Value;

            // The approach is wrong concerning summation of eta, but in result it collides,
            // even for planetary gears to the calculation of the hydra factual eta.
            // In case of adapter the eta factors are linked in multiplication.
            double maxEmergencyInputTorqueAdapter =
                adapterProductData.MechanicalData.MaxEmergencyInputTorque is null
                    ? double.MaxValue
                    : adapterProductData.MechanicalData.MaxEmergencyInputTorque!.Value.Value * iSimogear * gearEta * adapterEta;
            // Example of the conversion above: an adapter emergency input torque of 100 with ratio
            // 20 and etas 0.95 and 0.98 gives 1862. Against a gearbox emergency-stop torque of
            // 2000, the 1862 is kept. A missing adapter value becomes double.MaxValue, so the
            // gearbox value is kept.
            SZDouble maxOutputTorqueCombinedSzByBrakingM2Adapter;
            if (Siemens.Sizer.Significance.Compare.Double.IsLower(maxEmergencyInputTorqueAdapter, gearboxProductData.MechanicalData.OutputTorqueEmergencyStop!.Value))
            {
                maxOutputTorqueCombinedSzByBrakingM2Adapter = new SZDouble(maxEmergencyInputTorqueAdapter, adapterProductData.MechanicalData.MaxEmergencyInputTorque?.SigDigits ?? 3);
            }
            else
            {
                maxOutputTorqueCombinedSzByBrakingM2Adapter = gearboxProductData.MechanicalData.OutputTorqueEmergencyStop;
            }

            // The motor speed limit is the lowest of three values: the gearbox maximum input
            // speed, the adapter maximum input speed and the adapter's sub-variant speed limit. A
            // null adapter value is skipped. Example: 3600, 3000 and 2800 give 2800.
            SZDouble motorSpeedMax;
            if (adapterProductData.MechanicalData.MaxInputSpeed != null && Siemens.Sizer.Significance.Compare.Double.IsLower(adapterProductData.MechanicalData.MaxInputSpeed.Value.Value, gearboxProductData.MechanicalData.InputSpeedMax.Value))
            {
                motorSpeedMax = adapterProductData.MechanicalData.MaxInputSpeed.Value;
            }
            else
            {
                motorSpeedMax = gearboxProductData.MechanicalData.InputSpeedMax;
            }

            if (speedLimitAdapter != null && Siemens.Sizer.Significance.Compare.Double.IsLower(speedLimitAdapter.Value.Value, motorSpeedMax.Value))
            {
                motorSpeedMax = speedLimitAdapter.Value;
            }

            // Inertias add and efficiencies multiply, so etas of 0.95 and 0.98 give 0.931. Both
            // new values are built without explicit significant digits.
            SZDouble combinedInertia = new SZDouble(gearboxProductData.MechanicalData.Inertia.Value + adapterProductData.MechanicalData.Inertia.Value);
            SZDouble combinedEta = new SZDouble(adapterProductData.MechanicalData.Eta.Value * gearboxProductData.MechanicalData.Eta.Value);
            // The thermal output torque is the adapter's gearbox-dependent torque times the ratio,
            // capped by the gearbox continuous rating. Example: 50 × 20 = 1000 against 1200 gives
            // 1000. Without the adapter value, the gearbox rating is used.
            double? outputTorqueCombinedSzTermalM2Combined = adapterProductData.MechanicalData.TorqueM1GbDependent == null ? gearboxProductData.MechanicalData.OutputTorqueContinuous.Value : Math.Min(adapterProductData.MechanicalData.TorqueM1GbDependent.Value * iSimogear, gearboxProductData.MechanicalData.OutputTorqueContinuous.Value);
            //the calculation current tq thermal in all cases use output type shaft and Utilization is a number with dimension.
            //Nevertheless if catalog data is A utilization based on Speed is the right process.
            if (loadsOnGearboxOutput is null)
            {
                // Without gearbox output loads, the peak torque, the peak speed and the adapter
                // work load stay null, and only the limits and the adapter's own load points are
                // returned.
                return new GearBoxAndAdapterCombinedDetailsResults(maxOutputTorqueCombinedSzByBrakingM2Adapter,
                    null,
                    outputTorqueCombinedSzTermalM2Combined,
                    motorSpeedMax,
                    null,
                    null, combinedInertia, combinedEta, adapterResults?.ThermalLoadPoint, adapterResults?.PeakLoadPoint);
            }
            // in the following only the peak point is calculated. 
            CurvePoint2D? outputPeakPoint = null;
            // A peak point is derived only when adapter results exist. Otherwise outputPeakPoint
            // stays null and the gearbox detail peak decides.
            if (adapterResults != null)
            {
                // With a segmented load cycle, the adapter's peak index points into the gearbox
                // output's max-value load points, and speed and load are read there directly. A
                // negative index falls through to the characteristics branch.
                if (loadsOnGearboxOutput.HasLoadCycleWithSegments() && adapterResults.Index4PeakTorquePoint >= 0)
                {
                    outputPeakPoint = new CurvePoint2D(loadsOnGearboxOutput.LoadCycleAtStage!.LoadCycle4MaxValues!.LoadPoints4MaxValues[adapterResults.Index4PeakTorquePoint].WorkSpeed, loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues[adapterResults.Index4PeakTorquePoint].WorkLoad);
                }
                else if (loadsOnGearboxOutput.LoadCharacteristics != null)
                {
                    // Otherwise the adapter's peak is carried to the output side: speed divided by
                    // the ratio, and torque multiplied by the ratio, an eta evaluated at that
                    // output speed, and the adapter eta. Example: 1500 and 40 with ratio 20, eta
                    // 0.9 and adapter eta 0.98 give 75 and 705.6.
                    double iforpeakpointetaestimation = gearboxProductData.MechanicalData.Eta.Value;
                    iforpeakpointetaestimation = GearBoxEtaCalculation.CalculateEta(gearboxProductData.GeneralData.TypeId, iSimogear, new SZDouble(iforpeakpointetaestimation, gearboxProductData.MechanicalData.Eta.SigDigits), gearboxProductData.WormEtaData, (adapterResults.PeakLoadPoint.X / iSimogear));
                    outputPeakPoint = new CurvePoint2D(adapterResults.PeakLoadPoint.X / iSimogear, (adapterResults.PeakLoadPoint.Y * iSimogear * iforpeakpointetaestimation * adapterEta));
                }
            }

            double? outputTorqueAdapterSimogearCombinedPeak = null;
            double? outputSpeedDuringPeakTorqueSimogearCombined = null;

            if (loadsOnGearboxOutput.HasLoadCycleWithSegments() || loadsOnGearboxOutput!.LoadCharacteristics != null)
            {
                // The larger of the adapter-derived peak torque and the gearbox detail peak torque
                // wins. An absent point counts as 0, so when both are absent the gearbox value,
                // null, is kept.
                double outputPeakTorqueForComparison = outputPeakPoint?.Y ?? 0;
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(outputPeakTorqueForComparison, gearboxDetailsResults?.PeakLoadPoint?.Y ?? 0))
                {
                    outputTorqueAdapterSimogearCombinedPeak = outputPeakPoint?.Y;
                }
                else
                {
                    outputTorqueAdapterSimogearCombinedPeak = gearboxDetailsResults?.PeakLoadPoint?.Y;
                }

                // The speed reported with the peak torque is the maximum work speed of the output
                // loads multiplied by the ratio. It is null when the loads give no work speed.
                double? maxWorkSpeed = loadsOnGearboxOutput.GetMaxWorkSpeed();
                outputSpeedDuringPeakTorqueSimogearCombined = maxWorkSpeed != null ? maxWorkSpeed * iSimogear : null;
            }

            double? maxTorqueOnAdapterWorkLoad = null;
            // The highest work load on the adapter input is reported independently of the
            // output-side peak.
            if (loadsOnAdapterInput.HasLoadCycleWithSegments() || loadsOnAdapterInput!.LoadCharacteristics != null)
            {
                maxTorqueOnAdapterWorkLoad = loadsOnAdapterInput.GetMaxWorkLoad();
            }


            return new GearBoxAndAdapterCombinedDetailsResults(maxOutputTorqueCombinedSzByBrakingM2Adapter,
                outputTorqueAdapterSimogearCombinedPeak,
                outputTorqueCombinedSzTermalM2Combined,
                motorSpeedMax,
                outputSpeedDuringPeakTorqueSimogearCombined,
                maxTorqueOnAdapterWorkLoad,
                combinedInertia, combinedEta,
                adapterResults?.ThermalLoadPoint, adapterResults?.PeakLoadPoint);
        }

        /// <summary>
        /// Calculate service factor.
        /// </summary>
        /// <param name="gearBoxType">GearBoxType as <see cref="GearboxType"/>.</param>
        /// <param name="gearBoxRatio">GearBox ration as <see cref="double"/>.</param>
        /// <param name="gearBoxOutputTorque">GearBox output torque as <see cref="SZDouble"/>.</param>
        /// <param name="wormEtaData">GearBox worm eta data as <see cref="GearBoxWormEtaData"/>.</param>
        /// <param name="motorRatedSpeed">Motor rated speed as <see cref="SZDouble"/>.</param>
        /// <param name="motorRatedTorque">Motor rated torque as <see cref="SZDouble"/>.</param>
        /// <returns>The service factor calculated as <see cref="double?"/>.</returns>
        public static double? CalculateServiceFactor(GearboxType gearBoxType, double gearBoxRatio, SZDouble gearBoxOutputTorque, GearBoxWormEtaData wormEtaData, SZDouble motorRatedSpeed, SZDouble motorRatedTorque)
        {
            // Output-side speed at rated motor speed, where the eta is evaluated. Example: 1450
            // over ratio 20 gives 72.5.
            double helpSpeed = (motorRatedSpeed.Value / gearBoxRatio);
            // helpEta is only used for worm gear boxes; a dummy value is given for planetary gear boxes.
            SZDouble helpSZDoubleEta = new SZDouble(1);
            double helpEta = GearBoxEtaCalculation.CalculateEta(gearBoxType, gearBoxRatio, helpSZDoubleEta, wormEtaData, helpSpeed);
            // The computed eta is the only efficiency used here. The continuous output torque, the
            // ratio and the motor rated torque come straight from the caller.
            return GearboxCalculator.CalculateServiceFactor(gearBoxOutputTorque.Value, gearBoxRatio, motorRatedTorque.Value, helpEta);
        }

        /// <summary>
        /// Returns whether the motor can be combined with the gearbox, together with the
        /// order-number text to show. A match needs a gearbox matching entry whose article number
        /// merges with the motor's order number, plus a successful merge of the gearbox order
        /// number into the motor's. The text is built from the motor order-number object after that
        /// attempt, with extension texts after a space, and is returned even when matching fails.
        /// </summary>
        public static (bool matchingPossible, string productOrderNumber) CanMotorAndGearBoxBeCombined(MotorProductData motorProductData, GearBoxProductData gearboxProductData)
        {
            ArgumentNullException.ThrowIfNull(gearboxProductData, nameof(gearboxProductData));
            var orderNumberMotorMerged = new OrderNumberOperations(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber!, OrderNumberOperations.SplitShortOptions(motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions));
            // An empty MatchingData list means no match, and the gearbox order number is then
            // never merged.
            bool matchingPossible = gearboxProductData.MatchingData.Any(gearBoxMatchingData => OrderNumberOperations.IsMergeable(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, gearBoxMatchingData.MatchArtnum));
            if (matchingPossible)
            {
                var orderNumberGearBoxMerged = new OrderNumberOperations(gearboxProductData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearboxProductData.GeneralData.ShortOptions));
                // A failed merge turns an already found match back to false.
                if (!orderNumberMotorMerged.Merge(orderNumberGearBoxMerged))
                {
                    matchingPossible = false;
                }
            }

            string productOrderNumber = orderNumberMotorMerged.GetOrderNumberWithShortOptionsAsString();
            if (!string.IsNullOrEmpty(motorProductData.OrderNumberAndShortOptionsMerged.ExtensionTexts))
            {
                productOrderNumber += " " + motorProductData.OrderNumberAndShortOptionsMerged.ExtensionTexts;
            }

            return (matchingPossible, productOrderNumber);
        }

        /// <summary>
        /// Carries one motor and gearbox candidate with its curve data. The first constructor
        /// builds a directly geared candidate with GearboxAdapter null, and the second builds an
        /// adapter candidate. That null decides which loads CalculateMotorOutput uses.
        /// </summary>
        public class GearedMotorDataAndCurves
        {
            public GearedMotorDataAndCurves(GearBoxWithResults gearBox, MotorProductData motorProductData, double motorRatedTorque, MotorProductData? alternativeMotorProductData,
                MechanicalBrakeProductData? mechanicalBrakeProductData, (IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent alternativeMotorCurveDataContent, IMotorCurveDataContent motorCurveDataContentWithStf) curveContents)
            {
                this.GearBox = gearBox;
                this.GearboxAdapter = null;
                this.MotorProductData = motorProductData;
                // Kept as a plain double here. The brake-data step converts it to SZDouble.
                this.MotorRatedTorque = motorRatedTorque;
                this.AlternativeMotorProductData = alternativeMotorProductData;
                this.MechanicalBrakeProductData = mechanicalBrakeProductData;
                // The three curve sources in the tuple are unpacked into separate properties. The
                // property types allow the alternative and WithStf contents to be null.
                this.MotorCurveDataContent = curveContents.motorCurveDataContent;
                this.AlternativeMotorCurveDataContent = curveContents.alternativeMotorCurveDataContent;
                this.MotorCurveDataContentWithStf = curveContents.motorCurveDataContentWithStf;
            }

            public GearedMotorDataAndCurves(GearBoxWithResults gearBox, GearboxAdapterWithResults gearboxAdapter, MotorProductData motorProductData, double motorRatedTorque,
                MotorProductData? alternativeMotorProductData, MechanicalBrakeProductData? mechanicalBrakeProductData, (IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent alternativeMotorCurveDataContent, IMotorCurveDataContent motorCurveDataContentWithStf) curveContents)
            {
                this.GearBox = gearBox;
                this.GearboxAdapter = gearboxAdapter;
                this.MotorProductData = motorProductData;
                this.MotorRatedTorque = motorRatedTorque;
                this.AlternativeMotorProductData = alternativeMotorProductData;
                this.MechanicalBrakeProductData = mechanicalBrakeProductData;
                this.MotorCurveDataContent = curveContents.motorCurveDataContent;
                this.AlternativeMotorCurveDataContent = curveContents.alternativeMotorCurveDataContent;
                this.MotorCurveDataContentWithStf = curveContents.motorCurveDataContentWithStf;
            }

            public GearBoxWithResults GearBox
            {
                get;
            }

            /// <summary>
            /// Null for directly geared candidates. CalculateSingleAdapterGearedMotorData
            /// dereferences it with the null-forgiving operator, so only adapter candidates belong
            /// on that path.
            /// </summary>
            public GearboxAdapterWithResults? GearboxAdapter
            {
                get;
            }

            public MotorProductData MotorProductData
            {
                get;
            }

            public double MotorRatedTorque
            {
                get;
            }

            public MotorProductData? AlternativeMotorProductData
            {
                get;
            }

            public MechanicalBrakeProductData? MechanicalBrakeProductData
            {
                get;
            }
            
            public IMotorCurveDataContent MotorCurveDataContent { get; }
            
            public IMotorCurveDataContent? AlternativeMotorCurveDataContent { get; }
            
            public IMotorCurveDataContent? MotorCurveDataContentWithStf { get; }
        }

        /// <summary>
        /// Bundles the injected services. FilterApplicator gates every check in both calculation
        /// paths, MotorResultsCalculator runs the motor dimensioning and AxisDataForMotors supplies
        /// manufacturer info. The remaining services are forwarded into the motor calculation
        /// input.
        /// </summary>
        public class AuxiliaryInterfaces
        {
            public AuxiliaryInterfaces(IPortfolioSelectionChecker portfolioSelectionChecker, IMotorDimSpecChecks motorDimSpecChecks, ICheckMotorConverterCombination checkMotorConverterCombination,
                IFilterApplication filterApplicator, IMotorResultsCalculator motorResultsCalculator, IConverterDataProvider converterDataProvider, IAxisDataForMotors axisDataForMotors)
            {
                this.PortfolioSelectionChecker = portfolioSelectionChecker;
                this.MotorDimSpecChecks = motorDimSpecChecks;
                this.CheckMotorConverterCombination = checkMotorConverterCombination;
                this.FilterApplicator = filterApplicator;
                this.MotorResultsCalculator = motorResultsCalculator;
                this.ConverterDataProvider = converterDataProvider;
                this.AxisDataForMotors = axisDataForMotors;
            }

            public IPortfolioSelectionChecker PortfolioSelectionChecker
            {
                get;
            }

            public IMotorDimSpecChecks MotorDimSpecChecks
            {
                get;
            }

            public ICheckMotorConverterCombination CheckMotorConverterCombination
            {
                get;
            }

            public IFilterApplication FilterApplicator
            {
                get;
            }

            public IMotorResultsCalculator MotorResultsCalculator
            {
                get;
            }

            public IConverterDataProvider ConverterDataProvider
            {
                get;
            }

            public IAxisDataForMotors AxisDataForMotors
            {
                get;
            }
        }

        /// <summary>
        /// UseConfiguration controls two things. With a non-empty CompletePrimaryOrderNumber it
        /// replaces the displayed order number, and it is forwarded with the configuration
        /// consequences and combination constraints into the motor calculation.
        /// </summary>
        public class ConfigurationData
        {
            public ConfigurationData(bool useConfiguration, MotorConfigurationConsequences? motorConfigurationConsequences, IReadOnlyList<MotorConverterConfCombination>? configCombinationConstraints, string? completePrimaryOrderNumber)
            {
                this.UseConfiguration = useConfiguration;
                this.MotorConfigurationConsequences = motorConfigurationConsequences;
                this.ConfigCombinationConstraints = configCombinationConstraints;
                this.CompletePrimaryOrderNumber = completePrimaryOrderNumber;
            }

            public bool UseConfiguration
            {
                get;
            }

            public MotorConfigurationConsequences? MotorConfigurationConsequences
            {
                get;
            }

            public IReadOnlyList<MotorConverterConfCombination>? ConfigCombinationConstraints
            {
                get;
            }

            /// <summary>
            /// An empty string behaves like null: the override applies only to a non-empty value.
            /// </summary>
            public string? CompletePrimaryOrderNumber
            {
                get;
            }
        }
    }
}
