// Base of the Sinumerik basic-scope rules (missing from the first commit): a device that configures more of one limit
// than its base scope and the licences it holds cover gets a BasicScopeExceededResult; BasicScopeExceededRectifier then
// adds the missing licences.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal abstract class BasicScopeExceededRuleBase : IRule<ISinumerikDevice>
{
    protected abstract ConfigurationLimits Kind { get; }

    protected abstract bool IsExceeded(ISinumerikDevice device);

    public IEnumerable<IResult> Execute(ISinumerikDevice input)
    {
        if (IsExceeded(input))
        {
            yield return new BasicScopeExceededResult(input, Kind);
        }
    }
}
