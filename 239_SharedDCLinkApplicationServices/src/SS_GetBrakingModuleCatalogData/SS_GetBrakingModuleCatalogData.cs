/*
 * Reads catalog data for one braking resistor and one braking module from the frequency converter
 * database. It returns the resistor's power, resistance and timing values and a minimum resistance
 * computed from the module's activation threshold and peak power. Missing data gives 0.0 for the
 * affected values, while a null input or an empty resistor id gives a null result.
 */
using Shared.Converter.DomainServices.Interfaces.Database;
using System;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
namespace Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData;

public class SS_GetBrakingModuleCatalogData : ServiceBase<GetBrakingModuleCatalogDataInput, GetBrakingModuleCatalogDataResult>,
    ISS_GetBrakingModuleCatalogData
{
    private const int MaxRequestTableSize = 10;
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

    public SS_GetBrakingModuleCatalogData(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv)
        : base(serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestTableSize)
    {
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
    }

    protected override GetBrakingModuleCatalogDataResult JobFunction(
        GetBrakingModuleCatalogDataInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Callers must handle a null result; an empty BaseTypeOrderNumber is not checked here and
        // goes on to the module lookup.
        if (input == null || string.IsNullOrEmpty(input.BrakingResistorId))
        {
            return null;
        }

        // Cancellation is checked once, before the two database lookups.
        cancelToken.ThrowIfCancellationRequested();

        var brakingResistor = _dbAdapterForFreqConv.GetBrakingResistorDataByID(input.BrakingResistorId);

        var brakingModuleData = _dbAdapterForFreqConv.GetBrakingModuleDataByOrderNumber(input.BaseTypeOrderNumber);

        // Stays 0.0 when the module is not found, when the threshold or peak power is missing, or
        // when the peak power is zero, which also avoids dividing by zero.
        double minResistance = 0.0;

        if (brakingModuleData != null)
        {
            if (brakingModuleData.ActivationThreshold.HasValue)
            {
                if (brakingModuleData.PeakPower.HasValue)
                {
                    if (brakingModuleData.PeakPower.Value.Value != 0)
                    {
                        // Minimum resistance is the threshold squared over the peak power, R = U²
                        // / P; for example a threshold of 700 and a peak power of 50000 give
                        // 490000 / 50000 = 9.8.
                        minResistance = Math.Pow(brakingModuleData.ActivationThreshold.Value, 2) /
                                                brakingModuleData.PeakPower.Value.Value;
                    }
                }
            }
        }

        // Fill result with values from DB

        return new GetBrakingModuleCatalogDataResult(
            minResistance,
            brakingResistor?.ContinuousPower.Value ?? 0.0,
            brakingResistor?.PeakPower.Value ?? 0.0,
            brakingResistor?.Resistance.Value ?? 0.0,
            brakingResistor?.StrainPeriod.Value ?? 0.0,
            brakingResistor?.CycleTime.Value ?? 0.0);
    }
}
