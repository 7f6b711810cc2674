/*
 * Decides whether one Simogear gearbox suits a drive, and packs every partial status into a
 * GearBoxWithResults. CheckGearbox runs two gated stages in order: systemic checks (portfolio
 * settings, then dimensioning specs, then ambient conditions), then load checks (speed and torque
 * limits, lever arm, a Hydra thermal/mechanical calculation, electrical braking ramp). After each
 * partial check, the optional filter applicator can stop the run early. Stages that never ran
 * report Irrelevant or empty results. The four properties set in the constructor are shared
 * settings that every check and Hydra input builder reads.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

public class SimogearGearboxChecks : IGearboxChecks
{
	/// <summary>
	/// Supplies the mounting position, gearbox type and output sides for Hydra input, and is the
	/// reference for the dimensioning-spec check.
	/// </summary>
	private GearedSpecificDimSpecs GearedSpecificDimSpecs { get; }
	/// <summary>
	/// Supplies the portfolio rules, ambient conditions (altitude, temperature), motor solution and
	/// the gearbox category written into the result.
	/// </summary>
	private MotorPortfolioSelectionSettings PortfolioSelectionSettings { get; }
	/// <summary>
	/// Radial load on the output shaft; used for the lever arm and, when both force and angle are
	/// set, to pick the radial-force Hydra calculation.
	/// </summary>
	private RadialForce RadialForce { get; }
	/// <summary>
	/// Maps the cooling method to a motor ventilation and runs the Hydra gearbox calculations.
	/// </summary>
	private IHydraCalculator HydraCalculator { get; }

	/// <summary>
	/// Receives the shared settings and calculator once per instance, so one instance checks many
	/// gearboxes under the same settings.
	/// </summary>
	public SimogearGearboxChecks(GearedSpecificDimSpecs gearedSpecificDimSpecs,
		MotorPortfolioSelectionSettings portfolioSelectionSettings,
		RadialForce radialForce,
		IHydraCalculator hydraCalculator)
	{
		GearedSpecificDimSpecs = gearedSpecificDimSpecs;
		PortfolioSelectionSettings = portfolioSelectionSettings;
		RadialForce = radialForce;
		HydraCalculator = hydraCalculator;
	}

	/// <summary>
	/// A null filter applicator never stops the run, and a null portfolio or dim-spec checker turns
	/// its check to Irrelevant. Every path returns a result object, even for a rejected gearbox, so
	/// callers always get the statuses gathered so far.
	/// </summary>
	public GearBoxWithResults CheckGearbox(GearBoxProductData gearboxProductData,
		AllLoadsAtStage loadsOnGearboxOutput,
		IDictionary<string, object> primaryConfigurationConsequences,
		CoolingMethod? coolingMethod,
		SZDouble? ratedPower,
		SZDouble? shaftHeight,
		IFilterApplication filterApplicator,
		IPortfolioSelectionChecker portfolioSelectionChecker,
		IGearboxDimSpecChecks gearboxDimSpecChecks,
		AdapterInfoForGearboxCheck adapterInfo,
		bool useThermalModel)
	{
		// The out statuses are always assigned, even on an early false, so the rejected result
		// still shows which systemic check failed.
		if (!CheckSystemicRequirements(gearboxProductData, filterApplicator, portfolioSelectionChecker,
			    gearboxDimSpecChecks, out GearBoxDimensioningStatusPortfolioSettings statusPortfolioSettings,
			    out GearboxDimensioningStatusDimSpecs statusDimSpecs, out MotorOrGearboxDimensioningStatusEnvironment statusEnvironment))
		{
			// The load stage never ran here, so mechanical status, results and braking checks are
			// empty or Irrelevant and no gearbox-input loads are attached. Ventilation is reported
			// as Ventilated whatever cooling method was asked for.
			return CreateGearBoxWithResults(gearboxProductData, statusDimSpecs, statusPortfolioSettings, statusEnvironment, 
				new GearBoxMechDimensioningStatus(), new GearBoxDimensioningResults(), HydraMotorVentilation.Ventilated,
				new BasicGearBoxLoadCheckStatusAndResult(ValidationResult.Irrelevant, ValidationResult.Irrelevant,
					ValidationResult.Irrelevant), new GearBoxDimensioningDetailResults(), null);
		}
		
		// The load stage is reached only when all systemic checks passed the filter.
		if (!CheckLoadRequirements(gearboxProductData, loadsOnGearboxOutput, primaryConfigurationConsequences, coolingMethod,
			    ratedPower, shaftHeight, filterApplicator, adapterInfo, useThermalModel, out GearBoxMechDimensioningStatus dimStatus,
			    out GearBoxDimensioningResults dimResults, out HydraMotorVentilation motorVentilation,
			    out GearBoxDimensioningDetailResults detailsResult, out AllLoadsAtStage loadsOnGearboxInput,
			    out BasicGearBoxLoadCheckStatusAndResult brakingRampChecksStatusAndResult))
		{
			// On a load-filter rejection the out values still hold the mechanical status, results
			// and ventilation. Detail results and braking-ramp status keep the defaults set at the
			// start of CheckLoadRequirements.
			return CreateGearBoxWithResults(gearboxProductData, statusDimSpecs, statusPortfolioSettings, statusEnvironment, 
				dimStatus, dimResults, motorVentilation, brakingRampChecksStatusAndResult, detailsResult, loadsOnGearboxInput);
		}

		return CreateGearBoxWithResults(gearboxProductData, statusDimSpecs, statusPortfolioSettings, statusEnvironment, dimStatus,
			dimResults, motorVentilation, brakingRampChecksStatusAndResult, detailsResult, loadsOnGearboxInput);
	}

	/// <summary>
	/// Returns false only when the filter rejects the mechanical sum state. The detail results and
	/// the electrical braking check are computed only after that gate passes.
	/// </summary>
	private bool CheckLoadRequirements(GearBoxProductData gearboxProductData, AllLoadsAtStage loadsOnGearboxOutput,
		IDictionary<string, object> primaryConfigurationConsequences, CoolingMethod? coolingMethod,
		SZDouble? ratedPower, 
		SZDouble? shaftHeight, 
		IFilterApplication filterApplicator, AdapterInfoForGearboxCheck adapterInfo,
		bool useThermalModel,
		out GearBoxMechDimensioningStatus dimStatus,
		out GearBoxDimensioningResults dimResults, out HydraMotorVentilation motorVentilation,
		out GearBoxDimensioningDetailResults detailsResult,
		out AllLoadsAtStage loadsOnGearboxInput,
		out BasicGearBoxLoadCheckStatusAndResult brakingRampChecksStatusAndResult)
	{
		// Defaults are assigned first because an out parameter must hold a value on the
		// early-return path.
		detailsResult = new GearBoxDimensioningDetailResults();
		brakingRampChecksStatusAndResult =
			new BasicGearBoxLoadCheckStatusAndResult(ValidationResult.Irrelevant, ValidationResult.Irrelevant,
				ValidationResult.Irrelevant);
		// create loads on gearboxinputs
		loadsOnGearboxInput =
			LoadAtStageCalculatorForAllLoads.CalculateLoadsOnGearboxInput(loadsOnGearboxOutput, gearboxProductData,
				useThermalModel);
		// Only the output loads with tension feed the mechanical check, the detail point and the
		// braking check. The input-side loads are only handed back for the result and the braking
		// check.
		var loadsWithTensionOnGearboxOutput =
			LoadAtStageCalculatorForAllLoads.CalculateLoadsWithTensionAtGearboxOutput(loadsOnGearboxOutput, gearboxProductData);
		// A null cooling method becomes the enum's default value before the ventilation lookup.
		var gearbox = CheckGearBoxAgainstLoad(gearboxProductData, coolingMethod.GetValueOrDefault(),
			ratedPower, shaftHeight, loadsWithTensionOnGearboxOutput, primaryConfigurationConsequences, adapterInfo, filterApplicator);
		dimStatus = gearbox.MechDimensioningStatus;
		dimResults = gearbox.DimensioningResults;
		motorVentilation = gearbox.MotorVentilation;

		// The sum state already includes the Hydra outcome, so a missing or failed Hydra result
		// can reject the gearbox here.
		if (filterApplicator is not null && !filterApplicator.IsFilterFulfilled_Suitability(dimStatus.SumState,
			    SuitabilityFilterApplicationMode.Normal))
		{
			return false;
		}

		detailsResult = CalculateGearboxDimensioningDetailResults(loadsWithTensionOnGearboxOutput);
		// Compares the braking ramp on both sides of the gearbox. The null-conditional accesses
		// let a missing load set pass null ramps to the check.
		brakingRampChecksStatusAndResult = ElectricalBrakingChecks.CheckGearboxAgainstElectricalBrakingRamp(loadsWithTensionOnGearboxOutput?.ElectricalBrakingRamp,
			loadsOnGearboxInput?.ElectricalBrakingRamp,
			gearboxProductData
		);

		return true;
	}

	/// <summary>
	/// Combines the systemic and load statuses into a SimogearGearboxResults. The gearbox category
	/// comes from the portfolio settings, not from the product data.
	/// </summary>
	private GearBoxWithResults CreateGearBoxWithResults(GearBoxProductData gearboxProductData,
		GearboxDimensioningStatusDimSpecs statusDimSpecs, GearBoxDimensioningStatusPortfolioSettings statusPortfolioSettings,
		MotorOrGearboxDimensioningStatusEnvironment statusEnvironment, GearBoxMechDimensioningStatus dimStatus,
		GearBoxDimensioningResults dimResults,
		HydraMotorVentilation motorVentilation, BasicGearBoxLoadCheckStatusAndResult brakingRampChecksStatusAndResult,
		GearBoxDimensioningDetailResults detailsResult,
		AllLoadsAtStage loadsOnGearboxInput)
	{
		var gearboxDimensioningStatus = new SimogearGearboxResults(statusDimSpecs,
			statusPortfolioSettings,
			statusEnvironment,
			dimStatus,
			dimResults, motorVentilation,
			brakingRampChecksStatusAndResult, detailsResult);
		var gearbox = new GearBoxWithResults(gearboxProductData, PortfolioSelectionSettings.GearboxPortfolio.GearboxCategory,
			loadsOnGearboxInput, gearboxDimensioningStatus);
		return gearbox;
	}

	/// <summary>
	/// Runs three checks in a fixed order, and each is consulted only when the one before passed
	/// the filter. Later checks keep their Irrelevant defaults when an earlier one rejects.
	/// </summary>
	private bool CheckSystemicRequirements(GearBoxProductData gearboxProductData, IFilterApplication filterApplicator,
		IPortfolioSelectionChecker portfolioSelectionChecker, IGearboxDimSpecChecks gearboxDimSpecChecks,
		out GearBoxDimensioningStatusPortfolioSettings statusPortfolioSettings,
		out GearboxDimensioningStatusDimSpecs statusDimSpecs,
		out MotorOrGearboxDimensioningStatusEnvironment statusEnvironment)
	{
		// Preset so it holds a value if the portfolio check rejects before the dim-spec check
		// runs.
		statusDimSpecs = GearboxDimensioningStatusDimSpecs.CreateWithIrrelevant();
		statusPortfolioSettings = portfolioSelectionChecker?.CheckGearboxAgainstAllPortfolioSettings(gearboxProductData, PortfolioSelectionSettings)
		                          ?? GearBoxDimensioningStatusPortfolioSettings.CreateWith(ValidationResult.Irrelevant);

		statusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant);
		// The result is null when there is no filter applicator, and only an explicit false stops
		// the run.
		var envFulfilled = filterApplicator?.IsFilterFulfilled_Suitability(statusPortfolioSettings.SumState,
			SuitabilityFilterApplicationMode.Normal);
		if (envFulfilled.HasValue && !envFulfilled.Value)
		{
			return false;
		}

		// Checked against the geared-specific specs held by this instance; a null checker yields
		// Irrelevant.
		statusDimSpecs = gearboxDimSpecChecks?.CheckGearboxAgainstDimSpecs(gearboxProductData, GearedSpecificDimSpecs)
		                               ?? GearboxDimensioningStatusDimSpecs.CreateWithIrrelevant();
		var isDimSpecSumMatching = filterApplicator?.IsFilterFulfilled_Suitability(statusDimSpecs.SumState,
			SuitabilityFilterApplicationMode.Normal);
		if (isDimSpecSumMatching.HasValue && !isDimSpecSumMatching.Value)
		{
			return false;
		}

		// The ambient check compares the portfolio's ambient conditions with the gearbox's maximum
		// altitude and temperature.
		statusEnvironment = MotorValidationChecks.CheckAmbientConditions(PortfolioSelectionSettings.AmbientConditions,
			gearboxProductData.GeneralData.MaxAltitude, gearboxProductData.GeneralData.MaxTemperature);
		var envFulfilled2 = filterApplicator?.IsFilterFulfilled_Suitability(statusEnvironment.SumState,
			SuitabilityFilterApplicationMode.Normal);
		if (envFulfilled2.HasValue && !envFulfilled2.Value)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Builds a GearBox with mechanical status and dimensioning results. The Hydra calculation runs
	/// only when the basic checks pass the filter and a lever arm is found. Without exactly one
	/// Hydra result, the mechanical status gets an Error in the Hydra slot.
	/// </summary>
	internal GearBox CheckGearBoxAgainstLoad(GearBoxProductData gearboxProductData,
		CoolingMethod coolingMethod,
		SZDouble? ratedPower, SZDouble? shaftHeight,
		AllLoadsAtStage loadsOnGearboxOutput,
		IDictionary<string, object> primaryConfigurationConsequences,
		AdapterInfoForGearboxCheck adapterInfo,
		IFilterApplication filterApplicator)
	{
		var allFine = true;
		// Ventilation is worked out before the load test, so even a gearbox with no load carries
		// it.
		var motorVentilation = HydraCalculator.GetMotorVentilationFromCoolingMethod(coolingMethod);
		var dimStatus = new GearBoxMechDimensioningStatus(ValidationResult.Irrelevant);
		var dimResults = new GearBoxDimensioningResults();
		// With no load at all, the status stays Irrelevant and no Hydra call is made.
		if (!HasAnyLoad(loadsOnGearboxOutput)) return new GearBox(gearboxProductData, dimStatus, dimResults, motorVentilation);

		var basicLoadCheckStatusAndResult = BasicLoadChecks(gearboxProductData, loadsOnGearboxOutput);

		var suitabilityFilterApplicationMode = SuitabilityFilterApplicationMode.Normal;
		if (filterApplicator != null)
		{
			// Failing the filter does not return at once; it only suppresses the Hydra
			// calculation, which then leaves the list empty.
			var isFulfilled =
				filterApplicator.IsFilterFulfilled_Suitability(basicLoadCheckStatusAndResult.SumState, suitabilityFilterApplicationMode);
			if (!isFulfilled)
			{
				allFine = false;
			}
		}

		var motorConfigurationConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(primaryConfigurationConsequences);

		// A null lever arm also suppresses Hydra. This keeps leverArm.Value below from being read
		// on a null.
		var leverArm = ShaftAndLeverArm.GetLeverArm(motorConfigurationConsequences, gearboxProductData, RadialForce);
		if (leverArm is null)
		{
			allFine = false;
		}

		IList<HydraResult> hydraCalculations = new List<HydraResult>();
		if (allFine)
		{
			hydraCalculations = CalculateHydraResults(gearboxProductData, loadsOnGearboxOutput,
				motorVentilation, ratedPower, shaftHeight, motorConfigurationConsequences, adapterInfo, leverArm.Value);
		}

		// Exactly one result is expected because one gearbox is sent to Hydra. An empty list, from
		// skipped Hydra or from a calculation with no result, falls to the else branch.
		if (1 == hydraCalculations.Count)
		{
			dimStatus = new GearBoxMechDimensioningStatus(
				basicLoadCheckStatusAndResult.OkGearTorqueMaxMechanic,
				basicLoadCheckStatusAndResult.OkGearTorqueMaxEmergencyOff,
				basicLoadCheckStatusAndResult.OkGearSpeedMax,
				ValidationResult.Irrelevant,
				hydraResult: hydraCalculations[0]);
			dimResults = new GearBoxDimensioningResults(basicLoadCheckStatusAndResult.UtilizationOfMaxPossibleTorque,
				leverArm, hydraCalculations[0]);
		}
		else
		{
			dimStatus = new GearBoxMechDimensioningStatus(
				basicLoadCheckStatusAndResult.OkGearTorqueMaxMechanic,
				basicLoadCheckStatusAndResult.OkGearTorqueMaxEmergencyOff,
				basicLoadCheckStatusAndResult.OkGearSpeedMax,
				ValidationResult.Irrelevant, ValidationResult.Error);
			// The lever arm may be null here and is stored as it is.
			dimResults = new GearBoxDimensioningResults(basicLoadCheckStatusAndResult.UtilizationOfMaxPossibleTorque, leverArm);
		}

		return new GearBox(gearboxProductData, dimStatus, dimResults, motorVentilation);
	}

	/// <summary>
	/// True when the load set exists and has either a load cycle with segments or load
	/// characteristics.
	/// </summary>
	private static bool HasAnyLoad(AllLoadsAtStage loadsOnGearboxOutput)
	{
		return (loadsOnGearboxOutput is not null) &&
		       (loadsOnGearboxOutput.HasLoadCycleWithSegments() || loadsOnGearboxOutput.LoadCharacteristics is not null);
	}

	/// <summary>
	/// Reduces the load to three numbers: maximum output speed, maximum output torque, and
	/// emergency-off torque. Load characteristics are used ahead of the load cycle.
	/// </summary>
	private BasicGearBoxLoadCheckStatusAndResult BasicLoadChecks(GearBoxProductData gearboxProductData, AllLoadsAtStage loadsOnGearboxOutput)
	{
		// A load with neither valid characteristic points nor load-cycle points gives an
		// all-Irrelevant result with no utilization.
		if (!ValidateLoad(loadsOnGearboxOutput))
			return new BasicGearBoxLoadCheckStatusAndResult(ValidationResult.Irrelevant, ValidationResult.Irrelevant,
				ValidationResult.Irrelevant);

		double gearSpeed;
		double gearTorque;
		double gearTorqueEmergency;
		if (loadsOnGearboxOutput.LoadCharacteristics is not null)
		{
			gearSpeed = loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkSpeedPoint.X;
			gearTorque = loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint.Y;
			// Emergency-off torque is the larger of the braking-ramp load and the maximum work
			// load. With braking 120 and load 80 it is 120. With no ramp the braking side counts
			// as 0, so it is 80.
			gearTorqueEmergency = (loadsOnGearboxOutput.ElectricalBrakingRamp?.BrakingLoad ?? 0) >
			                      loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint.Y
				? loadsOnGearboxOutput.ElectricalBrakingRamp?.BrakingLoad ?? 0.0
				: loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint.Y;
			
		}
		else
		{
			gearSpeed = loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed;
			gearTorque = loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
			// In the load-cycle branch the braking load is compared with the work load stored on
			// the point of maximum speed.
			gearTorqueEmergency = (loadsOnGearboxOutput.ElectricalBrakingRamp?.BrakingLoad ?? 0) >
			                      loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkLoad
				? loadsOnGearboxOutput.ElectricalBrakingRamp?.BrakingLoad ?? 0.0
				: loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkLoad;
		}

		var results = BasicLoadChecks(gearboxProductData, gearSpeed, gearTorque, gearTorqueEmergency);

		return results;
	}

	private static bool ValidateLoad(AllLoadsAtStage loadsOnGearboxOutput)
	{
		return HasLoadCharacteristics(loadsOnGearboxOutput) ||
		       HasLoadCycles(loadsOnGearboxOutput);
	}
	
	/// <summary>
	/// Needs a load cycle at this stage with at least one max-value load point.
	/// </summary>
	private static bool HasLoadCycles(AllLoadsAtStage loadsOnGearboxOutput)
	{
		return loadsOnGearboxOutput.LoadCycleAtStage is not null &&
		       loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues.Any();
	}

	/// <summary>
	/// Both the maximum-speed point and the maximum-load point must be present.
	/// </summary>
	private static bool HasLoadCharacteristics(AllLoadsAtStage loadsOnGearboxOutput)
	{
		return loadsOnGearboxOutput.LoadCharacteristics?.AbsMaxWorkSpeedPoint is not null &&
		       loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint is not null;
	}

	/// <summary>
	/// Compares output-side values with the gearbox ratings. Each comparison yields Ok or Error
	/// only.
	/// </summary>
	private BasicGearBoxLoadCheckStatusAndResult BasicLoadChecks(GearBoxProductData gearboxProductData,
		double speedOnGearboxOutput,
		double torqueOnGearboxOutput, double emergencyOffTorqueOnGearboxOutput)
	{
		// Output speed times ratio gives the gearbox input speed. For example, 50 at the output
		// with ratio 20 gives 1000, which is then checked against InputSpeedMax.
		var inputSpeed = speedOnGearboxOutput *
		                 gearboxProductData.MechanicalData
			                 .Ratio;
		var okGearSpeedMax = gearboxProductData.MechanicalData.InputSpeedMax.IsGreaterOrEqual(inputSpeed)
			? ValidationResult.Ok
			: ValidationResult.Error;
		// A rating equal to the load still counts as Ok because the comparison is
		// greater-or-equal.
		var okGearTorqueMaxMechanic = gearboxProductData.MechanicalData.OutputTorqueContinuous.IsGreaterOrEqual(torqueOnGearboxOutput)
			? ValidationResult.Ok
			: ValidationResult.Error;
		var okGearTorqueMaxEmergencyOff = gearboxProductData.MechanicalData.OutputTorqueEmergencyStop.IsGreaterOrEqual(emergencyOffTorqueOnGearboxOutput)
			? ValidationResult.Ok
			: ValidationResult.Error;

		// Utilization is measured against the emergency-stop torque, not the continuous torque.
		// For example, 300 against a 600 rating gives 50.
		var utilization = torqueOnGearboxOutput / gearboxProductData.MechanicalData.OutputTorqueEmergencyStop.Value * 100.0;
		return new BasicGearBoxLoadCheckStatusAndResult(okGearTorqueMaxMechanic, okGearTorqueMaxEmergencyOff, okGearSpeedMax, utilization);
	}

	/// <summary>
	/// A segmented load cycle takes priority over load characteristics. Only the load-cycle path
	/// uses the lever arm.
	/// </summary>
	private IList<HydraResult> CalculateHydraResults(GearBoxProductData gearboxProductData,
		AllLoadsAtStage loadsOnGearboxOutput, HydraMotorVentilation motorVentilation, SZDouble? ratedPower, SZDouble? shaftHeight,
		MotorConfigurationConsequences motorConfigurationConsequences, AdapterInfoForGearboxCheck adapterInfo, double leverArm)
	{
		if (loadsOnGearboxOutput.HasLoadCycleWithSegments())
		{
			return HydraCalculationWithLoadCycles(gearboxProductData, loadsOnGearboxOutput.LoadCycleAtStage,
				motorVentilation, ratedPower,
				shaftHeight, motorConfigurationConsequences, adapterInfo, leverArm);
		}
		else
		{
			return HydraCalculationWithLoadCharacteristics(gearboxProductData,
				loadsOnGearboxOutput.LoadCharacteristics, motorVentilation,
				ratedPower,
				shaftHeight, motorConfigurationConsequences, adapterInfo);
		}
	}

	private IList<HydraResult> HydraCalculationWithLoadCycles(GearBoxProductData gearboxProductData, ILoadCycleAtStage loadCycle,
		HydraMotorVentilation motorVentilation, SZDouble? ratedPower, SZDouble? shaftHeight,
		MotorConfigurationConsequences motorConfigurationConsequences, AdapterInfoForGearboxCheck adapterInfo, double leverArm)
	{
		// The load data carries the ambient temperature from the portfolio settings.
		var hydraLoadData = HydraDataBuilder.BuildLoadForHydraInput4LoadCycleWithSegments(loadCycle,
			PortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature);

		var shaft = ShaftAndLeverArm.GetShaftDimensions(motorConfigurationConsequences, gearboxProductData);
		// Output sides are passed only for a right-angle gearbox type. A non-right-angle or null
		// type sends NoOutputSide. Missing configuration consequences pass nulls for oil, bearing,
		// shaft and mounting options.
		var hydraGearboxData = HydraDataBuilder.BuildGearBoxForHydraInput(gearboxProductData, motorVentilation,
			GearedSpecificDimSpecs.MountingPosition, motorConfigurationConsequences?.GearboxOil, adapterInfo,
			motorConfigurationConsequences?.GearboxReinforcedBearing, PortfolioSelectionSettings.MotorSolution, shaft.Diameter,
			shaft.Length, motorConfigurationConsequences?.ShaftType, motorConfigurationConsequences?.ShaftSealing,
			motorConfigurationConsequences?.MountingType, GearedSpecificDimSpecs.GearBoxType?.IsRightAngle() ?? false
				? GearedSpecificDimSpecs.OutputSides
				: OutputSide.NoOutputSide, ratedPower, shaftHeight);

		// Only this gearbox is placed in the list, so the calculator is expected to return at most
		// one result.
		var hydraInput = new HydraInput4LoadCycleWithSegments(hydraLoadData, new List<HydraGearBoxData> { hydraGearboxData }, RadialForce,
			leverArm);
		
		// The radial-force variant needs both force and angle. If either is missing, the plain
		// calculation runs, though the radial force object is still in the input.
		if (RadialForce.Force.HasValue && RadialForce.Angle.HasValue)
		{
			return HydraCalculator.CalculateGearBoxes4LoadCycleWithSegmentsAndRadialForce(hydraInput);
		}

		return HydraCalculator.CalculateGearBoxes4LoadCycleWithSegments(hydraInput);
	}

	/// <summary>
	/// Builds the same gearbox data as the load-cycle path, but the input has no radial force or
	/// lever arm.
	/// </summary>
	private IList<HydraResult> HydraCalculationWithLoadCharacteristics(GearBoxProductData gearboxProductData,
		ILoadCharacteristics loadCharacteristics, HydraMotorVentilation motorVentilation, SZDouble? ratedPower, SZDouble? shaftHeight,
		MotorConfigurationConsequences motorConfigurationConsequences, AdapterInfoForGearboxCheck adapterInfo)
	{
		var hydraLoadData =
			HydraDataBuilder.BuildLoadForHydraInput4LoadCharacteristics(loadCharacteristics,
				PortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature);
		var shaft = ShaftAndLeverArm.GetShaftDimensions(motorConfigurationConsequences, gearboxProductData);
		var hydraGearboxData = HydraDataBuilder.BuildGearBoxForHydraInput(gearboxProductData, motorVentilation,
			GearedSpecificDimSpecs.MountingPosition, motorConfigurationConsequences?.GearboxOil, adapterInfo,
			motorConfigurationConsequences?.GearboxReinforcedBearing, PortfolioSelectionSettings.MotorSolution, shaft.Diameter,
			shaft.Length, motorConfigurationConsequences?.ShaftType, motorConfigurationConsequences?.ShaftSealing,
			motorConfigurationConsequences?.MountingType, GearedSpecificDimSpecs.GearBoxType?.IsRightAngle() ?? false
				? GearedSpecificDimSpecs.OutputSides
				: OutputSide.NoOutputSide, ratedPower, shaftHeight);
		var hydraInput = new HydraInput4LoadCharacteristics(hydraLoadData, new List<HydraGearBoxData> { hydraGearboxData });
		
		return HydraCalculator.CalculateGearBoxes4LoadCharacteristics(hydraInput);
	}

	/// <summary>
	/// Produces the speed and torque at the point of maximum work load for display. The load cycle
	/// takes priority over the characteristics.
	/// </summary>
	private static GearBoxDimensioningDetailResults CalculateGearboxDimensioningDetailResults(AllLoadsAtStage loadsOnGearboxOutput)
	{
		// When the segments check fails, HasAnyLoad guarantees that LoadCharacteristics is not
		// null, so the else branch can read it directly.
		if (!HasAnyLoad(loadsOnGearboxOutput))
			return new GearBoxDimensioningDetailResults();

		CurvePoint2D point = null;

		if (loadsOnGearboxOutput.HasLoadCycleWithSegments())
		{
			point = new CurvePoint2D(loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkSpeed,
				loadsOnGearboxOutput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad);
		}
		else if (loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint is not null)
		{
			// If the characteristics have no maximum-load point, the point stays null and the
			// detail result is built with null.
			point = new CurvePoint2D(loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint.X,
				loadsOnGearboxOutput.LoadCharacteristics.AbsMaxWorkLoadPoint.Y);
		}

		return new GearBoxDimensioningDetailResults(point);
	}
}
