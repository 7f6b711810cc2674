// Sinumerik rule (missing from the first commit): connected and configured axes and spindles of all kinds
// together are more than the controller allows (the available count has gone below zero).
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MaximumForAllAxesAndSpindlesExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.AllAxesAndSpindles;

    protected override bool IsExceeded(ISinumerikDevice device) => device.CalculateAvailableAxesAndSpindlesCount() < 0;
}
