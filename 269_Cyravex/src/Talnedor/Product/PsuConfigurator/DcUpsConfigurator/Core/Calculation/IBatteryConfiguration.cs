/*
 * A battery setup with Mlfb, count, total capacity, priority and a capacity map. It checks itself
 * against a main module Mlfb and against BatteryRequirements.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation
{
    internal interface IBatteryConfiguration
    {
        string Mlfb { get; }

        int Count { get; }

        ValueWithUnit TotalCapacity { get; }

        int Priority { get; }

        BatteryParametersToCapacityMap Capacities { get; }

        bool IsForMainModule(string mainModuleMlfb);

        bool Fulfills(BatteryRequirements requirements);

        /// <summary>
        /// Works from target lifetime, current and ambient temperature; every input and the result
        /// is a ValueWithUnit.
        /// </summary>
        ValueWithUnit BufferTimeInSecondsFor(
            ValueWithUnit targetLifeTime,
            ValueWithUnit current,
            ValueWithUnit ambientTemperature);
    }
}
