// Sinumerik rule (missing from the first commit): more machining channels configured than the base scope
// and the ordered channel licences cover.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class BasicScopeForMachiningChannelsExceededRule : BasicScopeExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.MachiningChannels;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredMachiningChannels() > device.GetBaseMachiningChannels() + device.GetAdditionalMachiningChannels();
}
