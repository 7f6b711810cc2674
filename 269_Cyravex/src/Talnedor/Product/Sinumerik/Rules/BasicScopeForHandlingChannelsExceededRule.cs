// Sinumerik rule (missing from the first commit): more handling channels configured than the base scope
// and the ordered handling-channel licences cover.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class BasicScopeForHandlingChannelsExceededRule : BasicScopeExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.HandlingChannels;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredHandlingChannels() > device.GetBaseHandlingChannels() + device.GetAdditionalHandlingChannels();
}
