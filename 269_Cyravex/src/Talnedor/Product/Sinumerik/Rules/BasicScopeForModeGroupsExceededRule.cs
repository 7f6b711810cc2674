// Sinumerik rule (missing from the first commit): more mode groups configured than the base scope and the
// ordered mode-group licences cover.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class BasicScopeForModeGroupsExceededRule : BasicScopeExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.ModeGroups;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredModeGroups() > device.GetBaseModeGroups() + device.GetAdditionalModeGroups();
}
