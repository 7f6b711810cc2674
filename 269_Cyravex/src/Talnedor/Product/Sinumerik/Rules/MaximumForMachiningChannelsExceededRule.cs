// Sinumerik rule (missing from the first commit): more machining channels configured than the controller allows.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MaximumForMachiningChannelsExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.MachiningChannels;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredMachiningChannels() > device.GetMaxMachiningChannelsCount();
}
