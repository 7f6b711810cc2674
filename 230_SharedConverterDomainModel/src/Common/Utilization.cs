/*
 * Stores optional thermal and maximum utilization values, set once at construction.
 */
namespace Shared.Converter.DomainModel.Common;

public class Utilization(double? thermalUtilization, double? maxUtililization)
{
    public double? ThermalUtilization { get; } = thermalUtilization;
    public double? MaxUtilization { get; } = maxUtililization;

}
