// Sinumerik rule (missing from the first commit): more handling channels configured than the controller allows.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MaximumForHandlingChannelsExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.HandlingChannels;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredHandlingChannels() > device.GetMaxHandlingChannelsCount();
}
