// Base of the Sinumerik maximum rules (missing from the first commit): a device that goes beyond what its controller
// allows for one limit gets a MaximumExceededResult, which MaximumExceededInvestigator turns into an error message.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal abstract class MaximumExceededRuleBase : IRule<ISinumerikDevice>
{
    protected abstract ConfigurationLimits Kind { get; }

    protected abstract bool IsExceeded(ISinumerikDevice device);

    public IEnumerable<IResult> Execute(ISinumerikDevice input)
    {
        if (IsExceeded(input))
        {
            yield return new MaximumExceededResult(input, Kind);
        }
    }
}
