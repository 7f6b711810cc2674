/*
 * Immutable result of the thermal search: the chosen point's effective workload and average speed,
 * plus its utilization, which is null when that point had no valid utilization.
 */
namespace Shared.Motor.DomainServices.ThermalUtilization;

public class ThermalLoadPointAndUtilization
{
    public double EffectiveWorkLoad { get; }
    public double AverageWorkSpeed { get; }
    public double? Utilization { get; }

    public ThermalLoadPointAndUtilization(double effectiveWorkLoad, double averageWorkSpeed, double? utilization)
    {
        EffectiveWorkLoad = effectiveWorkLoad;
        AverageWorkSpeed = averageWorkSpeed;
        Utilization = utilization;
    }
}
