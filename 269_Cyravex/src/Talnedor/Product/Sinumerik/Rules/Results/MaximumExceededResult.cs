// Result carrier of the Sinumerik rules (missing from the first commit): a device exceeds the maximum of one limit.
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class MaximumExceededResult : BaseResult
{
    public MaximumExceededResult(ISinumerikDevice device, ConfigurationLimits kind)
        : base(device)
    {
        DeviceTypeId = device.DeviceTypeId;
        Kind = kind;
    }

    public string DeviceTypeId { get; }

    public ConfigurationLimits Kind { get; }
}
