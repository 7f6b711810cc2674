/*
 * Adds a regenerative flag to the thermal and maximum utilization values that Utilization stores;
 * nothing else is added or overridden.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common;

public class CurrentUtilization(double? thermalUtilization, double? maxUtililization, bool isRegenerative)
    : Utilization(thermalUtilization, maxUtililization)
{
    public bool IsRegenerative { get; } = isRegenerative;
}
