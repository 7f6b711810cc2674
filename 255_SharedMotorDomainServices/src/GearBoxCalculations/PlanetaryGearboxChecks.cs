/*
 * Checks whether one planetary gearbox suits the given loads and settings, and packs every outcome
 * into a GearBoxWithResults. CheckGearbox first runs three systemic checks in order: portfolio
 * settings, dimensioning specifications, then ambient conditions. It stops at the first one whose
 * summed state the suitability filter rejects in Normal mode. Only when all three pass are the
 * output loads turned into input loads and into loads with tension. The gearbox is then checked
 * against torque, speed, thermal speed, lever arm, radial force, tilting torque and lifetime, and
 * the electrical braking ramp is checked only if the filter accepts the summed load state. The
 * three injected settings objects are read-only state shared by all checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.ThermalUtilization;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    /// <summary>
    /// Implements IGearboxChecks for planetary gearboxes, and is used once per candidate gearbox.
    /// </summary>
    public class PlanetaryGearboxChecks : IGearboxChecks
    {
        /// <summary>
        /// Supplies the gearbox rating that picks the torque limit, the input-speed limit and the
        /// lifetime calculation; it is also checked against the gearbox in the
        /// dimensioning-specification stage.
        /// </summary>
        private GearedSpecificDimSpecs GearedSpecificDimSpecs { get; }
        /// <summary>
        /// Supplies the portfolio settings for the first systemic check, the gearbox category
        /// stored in every result, and the ambient conditions for the environment check.
        /// </summary>
        private MotorPortfolioSelectionSettings PortfolioSelectionSettings { get; }
        /// <summary>
        /// Source of the radial force used for lever arm, radial force and tilting torque, and
        /// handed to the lifetime calculator.
        /// </summary>
        private ILoadDataProviderForRotaryMotors LoadDataProvider { get; }

        public PlanetaryGearboxChecks(GearedSpecificDimSpecs gearedSpecificDimSpecs,
            MotorPortfolioSelectionSettings portfolioSelectionSettings, ILoadDataProviderForRotaryMotors loadDataProvider)
        {
            GearedSpecificDimSpecs = gearedSpecificDimSpecs;
            PortfolioSelectionSettings = portfolioSelectionSettings;
            LoadDataProvider = loadDataProvider;
        }


        public GearBoxWithResults CheckGearbox(GearBoxProductData gearboxProductData, AllLoadsAtStage loadsOnGearboxOutput,
            IDictionary<string, object> primaryConfigurationConsequences, CoolingMethod? coolingMethod, SZDouble? ratedPower, SZDouble? shaftHeight, IFilterApplication filterApplicator,
            IPortfolioSelectionChecker portfolioSelectionChecker, IGearboxDimSpecChecks gearboxDimSpecChecks, AdapterInfoForGearboxCheck adapterInfo, bool useThermalModel)
        {
            // These defaults stay in the result when a systemic check fails, or when the load
            // check fails before the braking ramp is checked.
            var planetaryGearboxDetails = new PlanetaryGearboxDetailsResults();
            var brakingRampChecksStatusAndResult = new BasicGearBoxLoadCheckStatusAndResult(ValidationResult.Irrelevant, ValidationResult.Irrelevant,
                ValidationResult.Irrelevant, null, null);
            // The three statuses come back even on failure, so a rejected gearbox still reports
            // which stage stopped it.
            if (!CheckSystemicRequirements(gearboxProductData, filterApplicator, portfolioSelectionChecker, gearboxDimSpecChecks,
                out var portfolioSettingsStatus, out var dimensioningSpecificationsStatus, out var statusEnvironment))
            {
                // Input loads are passed as null because they are computed only in the load stage.
                return CreateGearBoxWithResults(gearboxProductData, dimensioningSpecificationsStatus, portfolioSettingsStatus,
                    statusEnvironment, planetaryGearboxDetails, brakingRampChecksStatusAndResult, null);
            }

            // The boolean result is not used; the out and ref values carry everything, and the
            // braking result keeps its Irrelevant default when the load filter rejects.
            CheckLoadRequirements(gearboxProductData, primaryConfigurationConsequences, loadsOnGearboxOutput, filterApplicator, useThermalModel, out planetaryGearboxDetails,
                ref brakingRampChecksStatusAndResult, out var loadsOnGearboxInput);

            return CreateGearBoxWithResults(gearboxProductData, dimensioningSpecificationsStatus, portfolioSettingsStatus,
                statusEnvironment, planetaryGearboxDetails, brakingRampChecksStatusAndResult, loadsOnGearboxInput);
        }

        /// <summary>
        /// Wraps the statuses, catalog data and details into planetary results, and then into the
        /// common gearbox result with the portfolio's gearbox category.
        /// </summary>
        private GearBoxWithResults CreateGearBoxWithResults(GearBoxProductData gearboxProductData,
            GearboxDimensioningStatusDimSpecs dimensioningSpecificationsStatus,
            GearBoxDimensioningStatusPortfolioSettings portfolioSettingsStatus, MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
            PlanetaryGearboxDetailsResults planetaryGearboxDetails, BasicGearBoxLoadCheckStatusAndResult brakingRampChecksStatusAndResult,
            AllLoadsAtStage loadsOnGearboxInput)
        {
            var planetaryResults = new PlanetaryGearboxResults(dimensioningSpecificationsStatus, portfolioSettingsStatus,
                statusEnvironment, null, gearboxProductData.PlanetaryCatalogData, planetaryGearboxDetails, brakingRampChecksStatusAndResult);

            return new GearBoxWithResults(gearboxProductData, PortfolioSelectionSettings.GearboxPortfolio.GearboxCategory, loadsOnGearboxInput,
                null, planetaryResults);
        }

        /// <summary>
        /// Returns false as soon as one stage fails the filter. Every out value is still assigned:
        /// later stages keep Irrelevant defaults, so a portfolio failure reports both dimensioning
        /// specifications and environment as Irrelevant.
        /// </summary>
        private bool CheckSystemicRequirements(GearBoxProductData gearboxProductData, IFilterApplication filterApplicator,
            IPortfolioSelectionChecker portfolioSelectionChecker, IGearboxDimSpecChecks gearboxDimSpecChecks,
            out GearBoxDimensioningStatusPortfolioSettings portfolioSettingsStatus, out GearboxDimensioningStatusDimSpecs dimensioningSpecificationsStatus,
            out MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment)
        {
            dimensioningStatusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant);

            // With no portfolio checker, the status is Irrelevant and is still passed to the
            // filter.
            portfolioSettingsStatus = portfolioSelectionChecker?.CheckGearboxAgainstAllPortfolioSettings(gearboxProductData, PortfolioSelectionSettings) ??
                                      GearBoxDimensioningStatusPortfolioSettings.CreateWith(ValidationResult.Irrelevant);
            if (!filterApplicator.IsFilterFulfilled_Suitability(portfolioSettingsStatus.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                dimensioningSpecificationsStatus = GearboxDimensioningStatusDimSpecs.CreateWithIrrelevant();
                return false;
            }

            // A missing dim-spec checker likewise gives an Irrelevant status instead of skipping
            // the filter.
            dimensioningSpecificationsStatus = gearboxDimSpecChecks?.CheckGearboxAgainstDimSpecs(gearboxProductData, GearedSpecificDimSpecs) ??
                                               GearboxDimensioningStatusDimSpecs.CreateWithIrrelevant();
            if (!filterApplicator.IsFilterFulfilled_Suitability(dimensioningSpecificationsStatus.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            // Compares the configured ambient conditions with the gearbox's catalog maximum
            // altitude and temperature.
            dimensioningStatusEnvironment = MotorValidationChecks.CheckAmbientConditions(PortfolioSelectionSettings.AmbientConditions,
                gearboxProductData.GeneralData.MaxAltitude, gearboxProductData.GeneralData.MaxTemperature);
            if (!filterApplicator.IsFilterFulfilled_Suitability(dimensioningStatusEnvironment.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Returns false only when the filter rejects the summed state of the planetary details; in
        /// that case the braking ramp ref value is left untouched.
        /// </summary>
        private bool CheckLoadRequirements(GearBoxProductData gearboxProductData, IDictionary<string, object> primaryConfigurationConsequences, AllLoadsAtStage loadsOnGearboxOutput,
            IFilterApplication filterApplicator, bool useThermalModel, out PlanetaryGearboxDetailsResults planetaryGearboxDetails, ref BasicGearBoxLoadCheckStatusAndResult brakingRampChecksStatusAndResult,
            out AllLoadsAtStage loadsOnGearboxInput)
        {
            // Input loads are computed before the filter check, so they are reported even when the
            // load check fails; useThermalModel only affects this conversion.
            loadsOnGearboxInput = LoadAtStageCalculatorForAllLoads.CalculateLoadsOnGearboxInput(loadsOnGearboxOutput, gearboxProductData, useThermalModel);
            // All detail checks below use these tension-respected output loads, not the raw
            // loadsOnGearboxOutput.
            var loadsOnGearboxOutputWithTensionRespectedOnGearboxOutput = LoadAtStageCalculatorForAllLoads.CalculateLoadsWithTensionAtGearboxOutput(loadsOnGearboxOutput, gearboxProductData);
            planetaryGearboxDetails = CheckPlanetaryGearboxAgainstLoad(gearboxProductData, primaryConfigurationConsequences, loadsOnGearboxOutputWithTensionRespectedOnGearboxOutput);
            var dimensioningProcedureStatusCheckLoad = planetaryGearboxDetails.SumState;

            if (!filterApplicator.IsFilterFulfilled_Suitability(
                    dimensioningProcedureStatusCheckLoad, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            // Either ramp may be null through the null-conditional access, and the braking check
            // receives both.
            brakingRampChecksStatusAndResult = ElectricalBrakingChecks.CheckGearboxAgainstElectricalBrakingRamp(loadsOnGearboxOutputWithTensionRespectedOnGearboxOutput?.ElectricalBrakingRamp,
                loadsOnGearboxInput?.ElectricalBrakingRamp, gearboxProductData);
            return true;
        }


        /// <summary>
        /// The loadsOnGearboxOutput parameter here receives the tension-respected loads from
        /// CheckLoadRequirements.
        /// </summary>
        private PlanetaryGearboxDetailsResults CheckPlanetaryGearboxAgainstLoad(GearBoxProductData gearboxProductData, IDictionary<string, object> primaryConfigurationConsequences,
            AllLoadsAtStage loadsOnGearboxOutput)
        {
            // Without load characteristics or load cycle max points, no check can run, so all nine
            // detail results are Irrelevant and no lifetime result is computed.
            if (!ValidateLoad(loadsOnGearboxOutput))
            {
                return new PlanetaryGearboxDetailsResults(DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant),
                    DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant));
            }

            // A missing maximum work load is treated as 0, which passes the 0-based torque checks.
            var maxTorqueOnGearboxOutputFromLoad = loadsOnGearboxOutput.GetMaxWorkLoad() ?? 0; 
            var outputTorqueEmergencyOff = CalculateOutputTorqueEmergencyOff(gearboxProductData, loadsOnGearboxOutput.ElectricalBrakingRamp?.BrakingLoad, maxTorqueOnGearboxOutputFromLoad);
            var outputTorqueCheck = gearboxProductData.MechanicalData.OutputTorqueContinuous;
            // The limit is the continuous output torque, unless the dim specs ask for
            // fatigue-strength rating and the catalog allows it; then the maximum output torque is
            // used instead.
            if (GearedSpecificDimSpecs.GearBoxRating == GearBoxRating.FatigueStrength && gearboxProductData.PlanetaryCatalogData.AllowRatingByFatigueStrength)
            {
                outputTorqueCheck = gearboxProductData.MechanicalData.OutputTorqueMax;
            }
            var outputTorque = DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(maxTorqueOnGearboxOutputFromLoad), new SZDouble(0),
                outputTorqueCheck);
            // Uses the same limit as the absolute torque check above, so the two results agree on
            // which catalog torque applies.
            var maxTorqueUtilization = CalculateMaxTorqueUtilization(outputTorqueCheck, maxTorqueOnGearboxOutputFromLoad);
            var maxSpeedOnGearboxOutputFromLoad = loadsOnGearboxOutput.GetMaxWorkSpeed() ?? 0;
            // A missing maximum work speed becomes 0 before it is scaled by the ratio.
            var inputSpeedCheck = CalculateInputSpeed(GearedSpecificDimSpecs.GearBoxRating, maxSpeedOnGearboxOutputFromLoad,
                gearboxProductData.MechanicalData.InputSpeedMax, gearboxProductData.MechanicalData.ReferenceOutputSpeed,
                gearboxProductData.MechanicalData.Ratio);
            var thermalInputSpeed = CalculateThermalInputSpeed(loadsOnGearboxOutput, gearboxProductData);
            var configurationConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(primaryConfigurationConsequences);
            var shaftDimensions = ShaftAndLeverArm.GetShaftDimensions(configurationConsequences, gearboxProductData);
            var shaftLength = shaftDimensions.Length?.Value;
            // The lever arm depends on the configuration consequences, the product data and the
            // radial force; it feeds both the lever arm check and the tilting torque check.
            var leverArm = ShaftAndLeverArm.GetLeverArm(configurationConsequences, gearboxProductData, LoadDataProvider.GetRadialForce());
            var leverArmCheck = CheckLeverArm(gearboxProductData.GeneralData.OutputType, shaftLength, leverArm);
            var maxRadialForce = gearboxProductData.PlanetaryCatalogData?.MaxRadialForce;
            var maxRadialForceCheck = CheckMaxRadialForce(maxRadialForce);
            var maxTiltingTorque = gearboxProductData.PlanetaryCatalogData?.TiltingTorque;
            var maxTiltingTorqueCheck = CheckMaxTiltingTorque(leverArm, gearboxProductData.PlanetaryCatalogData?.InnerShaftLength?.Value, maxTiltingTorque);
            // A new calculator is created per gearbox with the current rating and the shared load
            // provider.
            var lifetimeResult = new PlanetaryLifetimeCalculator(GearedSpecificDimSpecs.GearBoxRating, LoadDataProvider).Calculate(gearboxProductData, primaryConfigurationConsequences, loadsOnGearboxOutput);

            return new PlanetaryGearboxDetailsResults(maxTorqueUtilization, outputTorque, outputTorqueEmergencyOff, inputSpeedCheck, thermalInputSpeed,
                null, leverArmCheck, maxRadialForceCheck, maxTiltingTorqueCheck, lifetimeResult);
        }

        /// <summary>
        /// Scales the thermally critical output speed by the ratio to the input side and checks it
        /// within 0 to the thermal input-speed limit. A missing limit becomes 0, so any positive
        /// speed then exceeds it.
        /// </summary>
        private static DetailedRangeLimitResult CalculateThermalInputSpeed(AllLoadsAtStage allLoadsOnGearboxOutput, GearBoxProductData gearboxProductData)
        {
            var loadsOnGearboxOutput = allLoadsOnGearboxOutput;
            // A null time constant makes GetCriticalThermalSpeed fall back to the plain average
            // work speed.
            var criticalWorkSpeed = GetCriticalThermalSpeed(loadsOnGearboxOutput, gearboxProductData.MechanicalData.InputSpeedMaxThermalTimeConstant?.Value);
            if (!criticalWorkSpeed.HasValue)
            {
                return DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
            }

            return DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(criticalWorkSpeed.Value * gearboxProductData.MechanicalData.Ratio), new SZDouble(0),
                gearboxProductData.MechanicalData.InputSpeedMaxThermal ?? new SZDouble(0));
        }

        /// <summary>
        /// Returns the highest moving-average work speed over windows as long as the thermal time
        /// constant, or the overall average speed when there is no time constant or no load cycle.
        /// </summary>
        internal static double? GetCriticalThermalSpeed(AllLoadsAtStage loadsAtGearboxOutput, double? timeConstant)
        {
            if (!timeConstant.HasValue || loadsAtGearboxOutput.LoadCycleAtStage == null)
            {
                return loadsAtGearboxOutput.GetAverageWorkSpeed();
            }

            // The segments are split into moving windows of the time-constant length, using the
            // cycle's DeltaT as the time step.
            IReadOnlyList<IReadOnlyList<ILoadCycleSegment>> loadCycleAvgStep = MovingAverageWindowsBuilder.GetMovingAverageWindows(loadsAtGearboxOutput.LoadCycleAtStage.LoadSegments, loadsAtGearboxOutput.LoadCycleAtStage.DeltaT, timeConstant.Value, 1);

            List<double> workSpeeds = new List<double>();
            foreach (var cycleSegment in loadCycleAvgStep)
            {
                workSpeeds.Add(CommonLoadCalculations.GetAverageWorkSpeed(cycleSegment));
            }

            // For example, window averages of 120, 180 and 150 give 180. An empty window list
            // makes Max throw InvalidOperationException.
            return workSpeeds.Max();
        }

        /// <summary>
        /// With no braking load on the ramp, the emergency-off check is Irrelevant and has no
        /// values. Otherwise the larger of braking torque and maximum work torque is checked
        /// against the emergency-stop torque: braking 500 with work 350 checks 500.
        /// </summary>
        private DetailedRangeLimitResult CalculateOutputTorqueEmergencyOff(GearBoxProductData gearboxProductData, double? brakingTorque, double maxTorqueOnGearboxOutputFromLoad)
        {
            if (!brakingTorque.HasValue)
            {
                return new DetailedRangeLimitResult(null, null, null, ValidationResult.Irrelevant);
            }

            var maxBrakingTorque = Math.Max(brakingTorque.Value, maxTorqueOnGearboxOutputFromLoad);
            return DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(maxBrakingTorque), new SZDouble(0),
                gearboxProductData.MechanicalData.OutputTorqueEmergencyStop);
        }

        /// <summary>
        /// The output speed times the ratio gives the motor-side speed, which is checked within 0
        /// and inputSpeedMax. For example, output 100 with ratio 10 gives 1000.
        /// </summary>
        internal static DetailedRangeLimitResult CalculateInputSpeed(GearBoxRating? gbRating, double maxSpeedOnGearboxOutputFromLoad,
            SZDouble inputSpeedMax, SZDouble? referenceOutputSpeed, double ratio)
        {
            double maxSpeedOnMotorAxis = maxSpeedOnGearboxOutputFromLoad * ratio;
            double maxAllowedInputSpeed = inputSpeedMax.Value;
            // Under endurance-strength rating, the reference output speed times the ratio can
            // lower the limit: inputSpeedMax 3000, reference 200 and ratio 10 give min(3000, 2000)
            // = 2000.
            if (referenceOutputSpeed != null && gbRating == GearBoxRating.EnduranceStrength)
            {
                var maxInputSpeed = referenceOutputSpeed.Value.Value * ratio;
                maxAllowedInputSpeed = Math.Min(maxAllowedInputSpeed, maxInputSpeed);
            }

            return DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(maxSpeedOnMotorAxis), new SZDouble(0),
                new SZDouble(maxAllowedInputSpeed));
        }

        /// <summary>
        /// Expresses the load torque as a percentage of the chosen limit, to be validated within 0
        /// to 100; 300 against 400 gives 75.
        /// </summary>
        private static DetailedRangeLimitResult CalculateMaxTorqueUtilization(SZDouble gearBoxOutputTorque2Check, double maxTorqueOnGearboxOutputFromLoad)
        {
            return DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(maxTorqueOnGearboxOutputFromLoad / gearBoxOutputTorque2Check.Value * 100.0), new SZDouble(0), new SZDouble(100));
        }

        /// <summary>
        /// Returns null when there is no lever arm, so callers must accept a null detail result.
        /// </summary>
        internal DetailedRangeLimitResult CheckLeverArm(GearboxOutputType? gearBoxOutputType, double? shaftLength, double? leverArm)
        {
            if (!leverArm.HasValue)
            {
                return null;
            }

            // Flange outputs, or a missing shaft length, report the lever arm without a limit, as
            // Irrelevant.
            if (gearBoxOutputType == GearboxOutputType.Flange || shaftLength == null)
            {
                return new DetailedRangeLimitResult(new SZDouble(leverArm.Value), null, null, ValidationResult.Irrelevant);
            }

            // Otherwise the lever arm must lie within 0 and the shaft length; 60 on a 50 shaft
            // exceeds the range.
            return DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(leverArm.Value), new SZDouble(0), new SZDouble(shaftLength.Value));
        }

        /// <summary>
        /// With both values missing, the result is null; with only one present, it is reported as
        /// Irrelevant; with both present, the force is validated within 0 and the maximum.
        /// </summary>
        internal DetailedRangeLimitResult CheckMaxRadialForce(SZDouble? maxRadialForce)
        {
            // Case-1: otherwise the work load is null then we have a Flange output, this means we have information about maxRadialForce but we have no information of actual radialForce
            // Case-2:When work load is specified but maxRadialForce is null
            double? gbRadialForce = LoadDataProvider.GetRadialForce()?.Force;
            if (gbRadialForce == null)
            {
                return maxRadialForce == null ? null : new DetailedRangeLimitResult(null, null, maxRadialForce.Value, ValidationResult.Irrelevant); // Case-1
            }

            return maxRadialForce == null ? new DetailedRangeLimitResult(new SZDouble(gbRadialForce.Value), null, null, ValidationResult.Irrelevant) : // Case-2
                DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(gbRadialForce.Value), new SZDouble(0),
                    maxRadialForce.Value);
        }

        /// <summary>
        /// Follows the same four cases as CheckMaxRadialForce, with the computed tilting torque in
        /// place of the radial force.
        /// </summary>
        internal DetailedRangeLimitResult CheckMaxTiltingTorque(double? leverArm, double? innerShaftLength, SZDouble? maxTiltingTorque)
        {
            double? tiltingTorque = null;
            var force = LoadDataProvider.GetRadialForce();
            if (leverArm != null && innerShaftLength != null && force?.Force != null)
            {
                // The lever arm is scaled by 0.001 before the inner shaft length is added. For
                // example, force 2000, lever arm 50 and inner length 0.02 give 2000 × (0.05 +
                // 0.02) = 140.
                tiltingTorque = force.Force.Value * ((leverArm.Value * 0.001) + innerShaftLength.Value);
            }

            // A tilting torque exists only when lever arm, inner shaft length and radial force are
            // all present.
            if (tiltingTorque == null)
            {
                return maxTiltingTorque == null ? null : new DetailedRangeLimitResult(null, null, maxTiltingTorque.Value, ValidationResult.Irrelevant);
            }

            return maxTiltingTorque == null ? new DetailedRangeLimitResult(new SZDouble(tiltingTorque.Value), null, null, ValidationResult.Irrelevant) :
                DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(tiltingTorque.Value), new SZDouble(0), maxTiltingTorque.Value);
        }

        /// <summary>
        /// Accepts the load when either representation is usable, so cycle-only or
        /// characteristics-only loads are both checked.
        /// </summary>
        private bool ValidateLoad(AllLoadsAtStage loadsOnGearboxOutput)
        {
            return HasLoadCharacteristics(loadsOnGearboxOutput) || HasLoadCycles(loadsOnGearboxOutput);
        }

        /// <summary>
        /// Null loads or a null load cycle give false; the max-value points must also contain at
        /// least one entry.
        /// </summary>
        private bool HasLoadCycles(AllLoadsAtStage loadsOnGearboxOutput)
        {
            return loadsOnGearboxOutput?.LoadCycleAtStage != null &&
                   loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues
                       .Any();
        }

        /// <summary>
        /// Both the maximum work-speed point and the maximum work-load point must be present; one
        /// alone is not enough.
        /// </summary>
        private bool HasLoadCharacteristics(AllLoadsAtStage loadsOnGearboxOutput)
        {
            return loadsOnGearboxOutput?.LoadCharacteristics?.AbsMaxWorkSpeedPoint != null &&
                   loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint != null;
        }
    }
}
