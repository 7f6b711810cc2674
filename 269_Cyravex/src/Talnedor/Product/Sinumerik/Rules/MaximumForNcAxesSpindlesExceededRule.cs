// Sinumerik rule (missing from the first commit): connected and configured NC axes and spindles are more than
// the controller allows (the available count has gone below zero).
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MaximumForNcAxesSpindlesExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.NcAxesAndSpindles;

    protected override bool IsExceeded(ISinumerikDevice device) => device.CalculateAvailableNcAxesAndSpindlesCount() < 0;
}
