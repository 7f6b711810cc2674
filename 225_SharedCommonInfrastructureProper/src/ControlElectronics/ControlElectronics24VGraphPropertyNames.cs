/*
 * Names the two properties of a 24 V consumer, its consumer type and its additional consumption.
 */
namespace Shared.Common.Infrastructure.PropertyNames.ControlElectronics;

public static class ControlElectronics24VGraphPropertyNames
{
    public const string ConsumerType = "ConsumerType";
    public const string AdditionalConsumption = "AdditionalConsumption";
}
