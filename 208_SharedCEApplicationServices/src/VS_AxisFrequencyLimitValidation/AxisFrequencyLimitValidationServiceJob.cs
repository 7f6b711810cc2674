/*
 * Checks three frequency rules for each axis container and returns one validation per axis. Each
 * validation holds the three results, the values used and the performances the cycle clock check
 * allows. Execute runs the combi performance check first. It then checks the cycle clock against
 * the axis's pulse frequency and the output frequency against the motor's maximum output
 * frequency. Finally it bundles the inputs and derived limits into a values object. Each check
 * answers Ok, Error or Irrelevant, and a null input or an input with no containers gives an empty
 * list.
 */
using Shared.CE.DomainModel.Performances;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;

public class AxisFrequencyLimitValidationServiceJob : ServiceJobExBase<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>
{
    private readonly AxisPerformanceProvider _performanceProvider;
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;

    public AxisFrequencyLimitValidationServiceJob(IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForControlElectronics dbAdapterForControlElectronics) : base(serviceInfrastructure)
    {
        _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
        _performanceProvider = new AxisPerformanceProvider();
    }

    public override AxisFrequencyLimitValidationResult Execute(AxisFrequencyLimitValidationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        if (input is null || !input.AxisContainers.Any())
        {
            return new AxisFrequencyLimitValidationResult(Array.Empty<AxisFrequencyLimitValidation>());
        }

        List<AxisFrequencyLimitValidation> validations = new List<AxisFrequencyLimitValidation>();
        foreach (ExtendedAxisPropertyContainer container in input.AxisContainers)
        {
            cancelToken.ThrowIfCancellationRequested();
            string itemId = container.ItemId;
            ValidationResult combiPerformanceResult = ValidateCombiPerformance(container);
            // The converter entry for the axis is its pulse frequency. A missing value makes the
            // cycle clock check Irrelevant, with no limits and no alternatives.
            ValidationResult cycleClockResult = ValidateCycleClock(container, container.Performance, input.ConverterData[container.ItemId], out (double?, double?) cycleClockLimits, out Performance[] availablePerformances);
            // A missing motor entry gives a null maximum, which ValidateOutputFrequency treats as
            // within the limit.
            int? maxMotorOutputFrequency = input.MotorData[container.ItemId]?.GetMaxMotorOutputFrequency();
            ValidationResult outputFrequencyResult = ValidateOutputFrequency(container, maxMotorOutputFrequency, out double? outputFrequencyLimit);
            // The same lookup with the same order number and software is repeated for every axis.
            // Its combi expansion pulse frequency limit is only reported in the values, not
            // checked here.
            CentralProcessingUnitData? cpuData = _dbAdapterForControlElectronics.GetCentralProcessingUnitData(input.CpuOrdernumber, input.CncSoftware);
            // With no performance selected, the sampling is reported as 0.
            AxisFrequencyLimitValidationValues values = new AxisFrequencyLimitValidationValues(input.ConverterData[container.ItemId], cpuData?.CombiExpansionPulseFrequencyLimit, container.Performance?.FirstSampling ?? 0, maxMotorOutputFrequency,
                cycleClockLimits.Item1, cycleClockLimits.Item2, outputFrequencyLimit);
            validations.Add(new AxisFrequencyLimitValidation(itemId, cycleClockResult, outputFrequencyResult, values, availablePerformances, combiPerformanceResult));
        }

        return new AxisFrequencyLimitValidationResult(validations);
    }

    private ValidationResult ValidateCycleClock(ExtendedAxisPropertyContainer container,
        Performance? actualPerformance, double? actualPulseFrequency, out (double?, double?) limits, out Performance[] availablePerformances)
    {
        limits = (null, null);
        availablePerformances = Enumerable.Empty<Performance>().ToArray();
        if (!actualPulseFrequency.HasValue)
        {
            return ValidationResult.Irrelevant;
        }
            
        // These performances are filtered by control mode, supply system, construction type, frame
        // size and expansion flag. Each one is assumed to have a FirstSampling value.
        Performance[] allPerformances = _performanceProvider.GetAvailable(container.ControlMode, container.StandardSupplySystem, container.TypeOfConstruction, container.FrameSize, container.IsExpansion);
        double[] allCycleClocks = allPerformances.Select(x => (double)x.FirstSampling!.Value).ToArray();

        List<double> requestedCycleClocks = new List<double>();
        double[] requestedBaseCycleClocks = {0.25, 0.5, 1, 2, 3, 4, 8};
        foreach (double requestedBaseCycleClock in requestedBaseCycleClocks)
        {
            // Each base value is divided by the pulse frequency in thousands and scaled by 1000.
            // For example, a pulse frequency of 4000 turns 0.25 into 62.5, 1 into 250 and 8 into
            // 2000.
            double value = requestedBaseCycleClock / (actualPulseFrequency.Value / 1000) * 1000;
            requestedCycleClocks.Add(value);
        }
            
        // Intersect compares doubles exactly and drops duplicates. It is deferred, so it is
        // evaluated again on each later use.
        IEnumerable<double> relevantCycleClocks = requestedCycleClocks.Intersect(allCycleClocks);
        availablePerformances = allPerformances.Where(x => relevantCycleClocks.Contains(x.FirstSampling!.Value)).ToArray();
            
        if (!relevantCycleClocks.Any())
        {
            return ValidationResult.Error;
        }

        // The limits are the smallest and largest matching cycle clocks. For example, they are
        // 62.5 and 2000 for a pulse frequency of 4000 when every candidate is available.
        limits = (relevantCycleClocks.Min(), relevantCycleClocks.Max());

        // The limits are already set, so an axis whose performance is not among the matching ones
        // still reports them alongside the Error.
        if (!availablePerformances.Contains(actualPerformance))
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Only Servo and IPos axes with a set sampling are checked. For all others the limit stays
    /// null and the result is Irrelevant.
    /// </summary>
    private static ValidationResult ValidateOutputFrequency(ExtendedAxisPropertyContainer container, int? outputFrequency, out double? limit)
    {
        limit = null;
        double? fixedCycleClock = container.Performance?.FirstSampling;
        if ((container.ControlMode == ControlMode.Servo || container.ControlMode == ControlMode.IPos) && fixedCycleClock.HasValue)
        {
            // The limit is 3 / (25 × sampling) × 1,000,000, truncated to an int. For example, a
            // sampling of 125 gives 3 / 3125 × 1,000,000 = 960.
            limit = (int)((3 / (25 * fixedCycleClock.Value)) * (1000 * 1000));
            // Only a frequency strictly above the limit fails, and a missing motor frequency
            // passes.
            if (outputFrequency.HasValue && outputFrequency.Value > limit.GetValueOrDefault())
            {
                return ValidationResult.Error;
            }
            return ValidationResult.Ok;
        }
    
        return ValidationResult.Irrelevant;
    }

    private static ValidationResult ValidateCombiPerformance(ExtendedAxisPropertyContainer container)
    {
        // && binds tighter than ||, so a combi construction always qualifies and a booksize
        // construction qualifies only as an expansion.
        if (container.TypeOfConstruction.IsCombi() || container.TypeOfConstruction.IsBooksize() && container.IsExpansion)
        {
            // Medium_125_125 is the only performance accepted for these axes.
            if (container.Performance != PerformanceConstants.Medium_125_125)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        return ValidationResult.Irrelevant;
    }
}
