// Result carrier of the Sinumerik rules (missing from the first commit): a device exceeds the basic scope of one limit.
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class BasicScopeExceededResult : BaseResult
{
    public BasicScopeExceededResult(ISinumerikDevice device, ConfigurationLimits kind)
        : base(device)
    {
        DeviceTypeId = device.DeviceTypeId;
        Kind = kind;
    }

    public string DeviceTypeId { get; }

    public ConfigurationLimits Kind { get; }
}
