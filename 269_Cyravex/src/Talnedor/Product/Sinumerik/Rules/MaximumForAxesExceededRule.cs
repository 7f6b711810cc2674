// Sinumerik rule (missing from the first commit): more axes configured than the controller allows in total
// (SINUMERIK 808D ADVANCED).
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class MaximumForAxesExceededRule : MaximumExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.MaximumAxes;

    protected override bool IsExceeded(ISinumerikDevice device) => device.GetConfiguredAxisCount() > device.GetMaxAxesCount();
}
