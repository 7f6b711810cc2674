/*
 * Validates a DC-link braking setup in two stages: each requested braking module is checked
 * against the modules the database offers for the given line modules, motor modules and line
 * voltage, and then one braking resistor is rated against the axes' regenerative power.
 * JobFunction runs the module checks first and takes the resistor id from them. It loads that
 * resistor's data and passes it to GetSuitabilityValues, which derives power, utilization and
 * cycle-time figures with help from CalculateCycleTimes. GetBrakingResistorValidationStatus
 * compares those figures with the resistor's limits, and everything is returned in one result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Helpers;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor
{
  public class VS_ValidateDcLinkBrakingResistor : ServiceBase<ValidateDcLinkBrakingResistorInput, ValidateDcLinkBrakingResistorResult>, IVS_ValidateDcLinkBrakingResistor
  {
    /// <summary>
    /// Passed to the service base as its request cache size, together with Normal task priority.
    /// </summary>
    private const uint MaxRequestCacheSize = 5;
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

    public VS_ValidateDcLinkBrakingResistor(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv)
        : base(serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestCacheSize)
    {
      _dbAdapterForFreqConv = dbAdapterForFreqConv;
    }

    protected override ValidateDcLinkBrakingResistorResult JobFunction(ValidateDcLinkBrakingResistorInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
      // A missing input or missing power data yields a default result without touching the
      // database.
      if (input == null || input.PowerDataInput == null)
      {
        return new ValidateDcLinkBrakingResistorResult();
      }

      // Stays null when no module names a resistor. If several modules do, the last non-empty id
      // wins, so only one resistor is ever rated.
      var resistorId = (string)null;
      // Becomes Warning as soon as any single module has no resistor id, even if others have one.
      var missingResistor = ValidationResult.Ok;
      var brakingModuleResultList = new List<BrakingModuleValidationResult>();
      var comparisonResult = new BrakingModuleValidationFlags();

      // Queried once before the loop. Every module is tested for membership by id in this list.
      var suitableBrakingModules = new BrakingModuleProvider(_dbAdapterForFreqConv).GetPossibleBrakingModulesFromDb(input.DcLinkDataForBrakingModule.LineModuleOrderNumbers, input.DcLinkDataForBrakingModule.MotorModuleOrderNumbers, input.DcLinkDataForBrakingModule.DcLinkLineVoltage);

      if (input.BrakingModules != null)
      {
        foreach (var brakingModule in input.BrakingModules)
        {
          // Checked once per module, so a cancelled job throws OperationCanceledException instead
          // of returning partial results.
          cancelToken.ThrowIfCancellationRequested();
          comparisonResult = new BrakingModuleValidationFlags();

          if (string.IsNullOrEmpty(brakingModule.ResistorId))
          {
            missingResistor = ValidationResult.Warning;
          }
          else
          {
            resistorId = brakingModule.ResistorId;
          }

          var brakingModuleData = _dbAdapterForFreqConv.GetBrakingModuleDataById(brakingModule.ModuleId);
          var brakingModuleValidation = ValidationResult.Ok;

          // Both branches fail a module that is not in the suitable list. They differ only in
          // which flag is set: Masterdrives construction sets IncompatibleMasterDrive, and
          // anything else, including a module whose data is not found, sets
          // DevicesNotSupportBrakingModule.
          if (brakingModuleData?.TypeOfConstruction == TypeOfConstruction.Masterdrives &&
              !suitableBrakingModules.Any(x => x.Id == brakingModule.ModuleId))
          {
            comparisonResult.IncompatibleMasterDrive = true;
            brakingModuleValidation = ValidationResult.Error;
          }
          else if (!suitableBrakingModules.Any(x => x.Id == brakingModule.ModuleId))
          {
            comparisonResult.DevicesNotSupportBrakingModule = true;
            brakingModuleValidation = ValidationResult.Error;
          }

          // Each module gets its own flags object. A flag set by one module shows only on that
          // module's result.
          brakingModuleResultList.Add(new BrakingModuleValidationResult(brakingModule.ModuleContainerId, brakingModuleValidation, comparisonResult));
        }
      }

      // resistorId may still be null here when no module supplied one.
      var brakingResistorData = _dbAdapterForFreqConv.GetBrakingResistorDataByID(resistorId);
      var suitabilityValues = GetSuitabilityValues(input.PowerDataInput, brakingResistorData, cancelToken);

      // Limits come from the resistor's peak and continuous power plus a fixed 100. With no
      // resistor data, the first two are null.
      var limits = new BrakingResistorSuitabilityLimits(brakingResistorData?.PeakPower.Value, brakingResistorData?.ContinuousPower.Value, 100);
      var validationResult = GetBrakingResistorValidationStatus(suitabilityValues, limits, missingResistor, input.MeanBrakingPowerEnabled);

      return new ValidateDcLinkBrakingResistorResult(suitabilityValues, limits, validationResult, brakingModuleResultList);
    }

    private BrakingResistorSuitabilityValues GetSuitabilityValues(ValidateDcLinkPowerSuitabilityInput powerDataInput,
     BrakingResistorData? resistorData, CancellationToken cancelToken)
    {
      // Only the first item of the calculated power values is used. Without its totals, every
      // figure is zero and paralleled mode is false.
      var sumOfPowerValues = PowerDataCalculations.GetPowerValues(powerDataInput).Item1?.TotalSumOfPowerValues;
      if (sumOfPowerValues == null)
      {
        return new BrakingResistorSuitabilityValues(false, 0, 0, 0, 0, 0, 0);
      }

      // Paralleled mode means there is exactly one power group and it uses ParaxialRating, the
      // same test CalculateCycleTimes applies.
      var isParalleledPowerGroupMode = powerDataInput.PowerGroups.Count() == 1 &&
                                       powerDataInput.PowerGroups.Any(group => group.CalculationMethod == PowerCalculationMethod.ParaxialRating);

      var (cycleTime, brakingCycleTime) = CalculateCycleTimes(powerDataInput);

      var regenerativeContinuousPower = sumOfPowerValues.RegenerativeContinuousPower;
      // The regenerative powers are divided by 1000, and utilization is scaled the same way after
      // the loop.
      regenerativeContinuousPower /= 1000d;

      var regenerativeMaxPower = sumOfPowerValues.RegenerativeMaxPower;
      regenerativeMaxPower /= 1000d;

      var utilization = 0d;

      foreach (var powerGroup in powerDataInput.PowerGroups)
      {
        cancelToken.ThrowIfCancellationRequested();

        // Only axes that are both in this group and selected for continuous power take part in the
        // utilization.
        var selectedAxisIds = powerGroup.AxisIds.Intersect(powerDataInput.SelectedContinuousPowers).ToList();
        var powerData = powerDataInput.PowerDataForEachAxes.Where(x => selectedAxisIds.Contains(x.AxisId)).ToList();
        var deltaT = PowerDataCalculations.CalculateDeltaT(powerData);
        var isParaxialCalculable = PowerCurveCalculations.IsParaxialCalculable(powerData);
        var converterData = powerDataInput.ConverterDataForDcLink.Where(kvp => powerGroup.AxisIds.Contains(kvp.Key))
                                          .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        if (powerGroup.CalculationMethod == PowerCalculationMethod.ParaxialRating)
        {
          var maxCycleTime = PowerCurveCalculations.MaxCycleTime(powerData);
          // The group's total curve is reduced to braking power only: samples at or above zero
          // become 0 and negative samples become their magnitude, so [500, -2000, -1000] turns
          // into [0, 2000, 1000].
          var powerValues = ParaxialPowerCalculations.CalculateParaxialTotalPowerCurve(converterData, selectedAxisIds, powerData, maxCycleTime, isParaxialCalculable, deltaT)
                                         .PowerData.PowerValues.Select(x => x.IsGreaterOrEqual(0) == true ? 0.0 : Math.Abs(x))
                                         .ToArray();
          // The sliding window spans the resistor's cycle time, or 0 when there is no resistor.
          // Its maximum is added once per paraxial group.
          utilization += SlidingWindow.CalculateMaximumSlidingWindow(resistorData?.CycleTime.Value ?? 0.0, deltaT, powerValues);
        }
        else
        {
          // Outside paraxial rating, each valid selected axis contributes its own sliding-window
          // maximum, so the group's share is the sum over its axes.
          foreach (var powerData1 in powerData.Where(powerData => powerData.IsValid))
          {
            if (powerDataInput.SelectedContinuousPowers.Contains(powerData1.AxisId))
            {
              var powerValues = powerData1.PowerValues.Select(x => x.IsGreaterOrEqual(0) == true ? 0.0 : Math.Abs(x)).ToArray();
              utilization += SlidingWindow.CalculateMaximumSlidingWindow(resistorData?.CycleTime.Value ?? 0.0, deltaT, powerValues);
            }
          }
        }
      }

      utilization /= 1000d;

      var continuousPower = resistorData?.ContinuousPower.Value ?? 0.0;
      var meanBrakingPower = 0.0;

      // Guarded so that a missing resistor or zero continuous power leaves the mean at 0 instead
      // of dividing by zero.
      if (continuousPower > 0)
      {
        // Mean braking power is utilization as a percentage of continuous power, e.g. utilization
        // 3 and continuous power 12 give 25.
        meanBrakingPower = (utilization / continuousPower) * 100;
      }

      return new BrakingResistorSuitabilityValues(isParalleledPowerGroupMode, cycleTime, brakingCycleTime, regenerativeContinuousPower, utilization,
                                                  regenerativeMaxPower, meanBrakingPower);
    }

    private BrakingResistorValidationResult GetBrakingResistorValidationStatus(BrakingResistorSuitabilityValues values,
     BrakingResistorSuitabilityLimits limits, ValidationResult missingResistor, bool? meanBrakingPowerEnabled)
    {
      // A check whose value or limit is not positive stays Unknown rather than Ok.
      var maximumBrakingPowerResult = ValidationResult.Unknown;
      var meanBrakingPowerResult = ValidationResult.Unknown;
      var utilizationResult = ValidationResult.Unknown;

      if (values.MaximumBrakingPower > 0 && limits.MaximumBrakingPowerLimit > 0)
      {
        // Error when the limit is lower than the value, e.g. limit 10 and peak braking power 12.
        // Equal values pass.
        maximumBrakingPowerResult = limits.MaximumBrakingPowerLimit.Value.IsLower(values.MaximumBrakingPower.Value) ? ValidationResult.Error : ValidationResult.Ok;
      }

      // A null flag counts as disabled. The mean and utilization checks then stay Unknown, while
      // the maximum check still runs.
      if (meanBrakingPowerEnabled != null && meanBrakingPowerEnabled.Value)
      {
        if (values.MeanBrakingPower > 0 && limits.MeanBrakingPowerLimit > 0)
        {
          meanBrakingPowerResult = limits.MeanBrakingPowerLimit.Value.IsLower(values.MeanBrakingPower.Value) ? ValidationResult.Error : ValidationResult.Ok;
        }

        if (values.Utilization > 0 && limits.UtilizationLimit > 0)
        {
          utilizationResult = limits.UtilizationLimit.Value.IsLower(values.Utilization.Value) ? ValidationResult.Error : ValidationResult.Ok;
        }
      }

      return new BrakingResistorValidationResult(maximumBrakingPowerResult, meanBrakingPowerResult, utilizationResult, missingResistor);
    }

    /// <summary>
    /// Calculates cycleTime and brakingCycleTime
    /// </summary>
    /// <param name="input"></param>
    /// <returns>cycleTime, brakingCycleTime</returns>
    private (double cycleTime, double brakingCycleTime) CalculateCycleTimes(ValidateDcLinkPowerSuitabilityInput input)
    {
      // Both times stay 0 unless there is exactly one power group using ParaxialRating.
      var cycleTime = 0.0;
      var brakingCycleTime = 0.0;

      if (input.PowerGroups.Count() == 1 && input.PowerGroups.First().CalculationMethod == PowerCalculationMethod.ParaxialRating)
      { // only for paraxial power groups
        // Unlike the utilization loop, this uses every axis's power data, not only the selected
        // ones.
        cycleTime = PowerCurveCalculations.MaxCycleTime(input.PowerDataForEachAxes);

        var deltaT = PowerDataCalculations.CalculateDeltaT(input.PowerDataForEachAxes);
        // The braking cycle time is the share of the cycle with negative total power: 40 negative
        // samples at deltaT 0.01 in a cycle of 2 give 40 × 0.01 / 2 = 0.2.
        brakingCycleTime = TotalPowerCalculations.CalculateTotalPowerCurve(input.PowerDataForEachAxes).Count(x => x < 0) * deltaT / cycleTime;
      }

      return (cycleTime, brakingCycleTime);
    }
  }
}
