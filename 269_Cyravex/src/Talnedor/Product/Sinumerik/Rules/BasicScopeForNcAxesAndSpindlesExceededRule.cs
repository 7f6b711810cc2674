// Sinumerik rule (missing from the first commit): NC axes and spindles that neither the base axes nor the ordered
// axis licences cover.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class BasicScopeForNcAxesAndSpindlesExceededRule : BasicScopeExceededRuleBase
{
    protected override ConfigurationLimits Kind => ConfigurationLimits.NcAxesAndSpindles;

    protected override bool IsExceeded(ISinumerikDevice device) => device.TooManyAxesInBaseScope();
}
