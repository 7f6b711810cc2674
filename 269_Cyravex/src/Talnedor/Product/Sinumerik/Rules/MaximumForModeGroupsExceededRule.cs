// Sinumerik rule (missing from the first commit): more mode groups configured than the controller allows.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MaximumForModeGroupsExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.ModeGroups;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredModeGroups() > device.GetMaxModeGroupCount();
}
